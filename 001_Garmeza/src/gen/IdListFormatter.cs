/*
 * Formatter whose constructor hands the message and inner exception to FormatterBase; its helper
 * renders a list of ids between resource-string delimiters and appends it to a given text.
 */
using System.Collections.Generic;

internal sealed class IdListFormatter : FormatterBase
{
	public IdListFormatter(string message, System.Exception inner) : base(message, inner)
	{
	}

	private static string AppendIdList(string text, List<long> ids)
	{
		// The ids are joined with a resource-string separator and wrapped in a resource-string
		// prefix and suffix; an empty list yields just the prefix followed by the suffix.
		string list = ResourceStrings.LookupString(-337336409) + string.Join(ResourceStrings.LookupString(-337375690), ids) + ResourceStrings.LookupString(-337364304);
		return text + ResourceStrings.LookupString(-337367599) + list;
	}
}
