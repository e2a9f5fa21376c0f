using System;
using System.Collections.Generic;
using System.Linq;

#region Path classes
//-----------------------------------------------------------------------------------------------

/// <summary> Rewrites paths using a set of key replacements </summary>
internal sealed class PathRewriter
{
  private readonly string scheme = ResourceStrings.LookupString(-337290586);
  private readonly string host = ResourceStrings.LookupString(-337290602);
  private readonly string suffix = string.Empty;

  private string key;

  private readonly string prefix;

  public bool IsSecure, IsCached, IsTrusted;
  public string Origin;
  public string Target;
  public Dictionary<string, string> Replacements = new Dictionary<string, string>();

  public PathRewriter()
  {
    prefix = null;
  }

  public string GetScheme()
  {
    return scheme;
  }

  public string GetHost()
  {
    return host;
  }

  public string GetSuffix()
  {
    return suffix;
  }

  public string GetKey()
  {
    return key;
  }

  public void SetKey(string value)
  {
    key = value;
  }

  public string GetPrefix()
  {
    return prefix;
  }

  /// <summary> Builds the replacements, keeping the first value for each key </summary>
  /// <param name="pairs">key and value pairs</param>
  public void BuildReplacements(List<Tuple<string, string>> pairs)
  {
    Replacements = pairs
      .ToLookup(pair => pair.Item1, pair => pair.Item2)
      .ToDictionary(group => group.Key, group => group.First());
  }

  /// <summary> Applies the first matching replacement to the path </summary>
  /// <param name="path">the path to rewrite</param>
  /// <returns>the rewritten path</returns>
  public string ApplyReplacements(string path)
  {
    foreach (var replacement in Replacements)
    {
      if (!path.Contains(replacement.Key))
      { continue; }

      path = path.Substring(path.IndexOf(replacement.Key));
      return path.Replace(replacement.Key, replacement.Value + GetScheme() + ResourceStrings.LookupString(-337367521) + replacement.Key);
    }
    return path;
  }

  public bool ContainsKeyIn(string path)
  {
    return Replacements.Any(replacement => path.Contains(replacement.Key));
  }

  public bool StartsWithKey(string path)
  {
    return Replacements.Any(replacement => path.StartsWith(replacement.Key));
  }
}
#endregion


#region Extension classes
//-----------------------------------------------------------------------------------------------

/// <summary> An extension class used for converting drawing information </summary>
internal static class DrawingInfoExtensions
{
  /// <summary> Converts drawing information to its settings model </summary>
  /// <param name="drawinginfo">the drawing information</param>
  /// <returns>the settings model</returns>
  public static AuthSettings ToDrawingModel(this BuildingApiClient.DrawingInfo drawinginfo)
  {
    if (drawinginfo == null)
    { return null; }
    var drawingModel = new AuthSettings();
    drawingModel.SetFirstValue(drawinginfo.DrawingName);
    drawingModel.SetSecondValue(drawinginfo.DrawingNumber);
    drawingModel.SetThirdValue(drawinginfo.DrawingExternalId);
    return drawingModel;
  }
}
#endregion
