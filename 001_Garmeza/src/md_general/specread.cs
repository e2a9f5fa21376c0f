/*
 * Holds a query's inputs (id and name lists, a label, and key-value lists for headers, query
 * parameters and form fields) behind plain get/set pairs, and defines a request that carries one
 * project id. QueryParameters neither validates nor copies: each setter keeps the reference it
 * gets.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calbedex.Plugins.Core.Client.Shared.Models;

#region Parameter containers
//---------------------------------------------------------------------------------------------

public sealed class QueryParameters
{
  /// <summary>
  /// Every field stays null until its setter runs, so callers must expect null from any getter.
  /// </summary>
  private List<string> ids;
  private List<string> names;
  private string label;
  private List<KeyValueStringString> headers;
  private List<KeyValueStringString> queryParams;
  private List<KeyValueStringString> formFields;

  public List<string> GetIds()
  {
    return ids;
  }

  public void SetIds(List<string> values)
  {
    // The caller's list is shared, so later changes to it show through GetIds; the other list
    // setters behave the same way.
    ids = values;
  }

  public List<string> GetNames()
  {
    return names;
  }

  public void SetNames(List<string> values)
  {
    names = values;
  }

  public string GetLabel()
  {
    return label;
  }

  public void SetLabel(string value)
  {
    label = value;
  }

  public List<KeyValueStringString> GetHeaders()
  {
    return headers;
  }

  public void SetHeaders(List<KeyValueStringString> values)
  {
    headers = values;
  }

  public List<KeyValueStringString> GetQueryParams()
  {
    return queryParams;
  }

  public void SetQueryParams(List<KeyValueStringString> values)
  {
    queryParams = values;
  }

  public List<KeyValueStringString> GetFormFields()
  {
    return formFields;
  }

  public void SetFormFields(List<KeyValueStringString> values)
  {
    formFields = values;
  }
}
#endregion


#region Misc classes
//---------------------------------------------------------------------------------------------

/// <summary> Request carrying the id of a project </summary>
internal sealed class ProjectRequest2 : RequestBase<UserDisciplineProvider>
{
  /// <summary>
  /// Marked as required for data contract serialization, so the project id must be present when
  /// this request is read.
  /// </summary>
  [DataMember(IsRequired = true)]
  public long ProjectId { get; set; }
}
#endregion
