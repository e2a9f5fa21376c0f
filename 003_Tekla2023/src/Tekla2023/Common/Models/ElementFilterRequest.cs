/*
 * Carries element filter criteria: id and name lists, a description, and three lists of string
 * key/value pairs for custom fields, filters and tags. Each value sits behind a get/set method
 * pair. Setters keep the caller's list reference itself, so later edits to that list show through
 * the getter. Unset members stay null.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

public sealed class ElementFilterRequest
{
	private List<string> ids;
	private List<string> names;
	private string description;
	private List<KeyValueStringString> customFields;
	private List<KeyValueStringString> filters;
	private List<KeyValueStringString> tags;

	public List<string> GetIds() => this.ids;

	public void SetIds(List<string> value) => this.ids = value;

	public List<string> GetNames() => this.names;

	public void SetNames(List<string> value) => this.names = value;

	public string GetDescription() => this.description;

	public void SetDescription(string value) => this.description = value;

	public List<KeyValueStringString> GetCustomFields() => this.customFields;

	public void SetCustomFields(List<KeyValueStringString> value) => this.customFields = value;

	public List<KeyValueStringString> GetFilters() => this.filters;

	public void SetFilters(List<KeyValueStringString> value) => this.filters = value;

	public List<KeyValueStringString> GetTags() => this.tags;

	public void SetTags(List<KeyValueStringString> value) => this.tags = value;
}
