/*
 * Turns a contour list into one string and provides small string helpers for joining, blank tests
 * and trimming.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[VersionAttribute(1)]
[SchemaAttribute(new byte[] { 0, 1 })]
internal sealed class ElementList : List<Contour>
{
	public override string ToString()
	{
		Contour contour = default(Contour);
		string text = string.Empty;
		using (List<Contour>.Enumerator enumerator = this.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				contour = enumerator.Current;
				// Each contour is followed by a StringTable separator, so a non-empty result ends
				// with it and an empty list gives an empty string.
				text = text + contour.ToString() + StringTable.GetString(-260688042);
			}
		}
		return text;
	}
}

internal static partial class StringHelpers
{
	public static string Join(string separator, string[] values)
	{
		// Forwards with true as the third argument.
		return StringHelpers.Join(separator, values, true);
	}

	[Serializable]
	private sealed class StringCallbacks
	{
		internal bool IsNotBlank(string x)
		{
			// False for null, empty or whitespace-only input.
			return !string.IsNullOrWhiteSpace(x);
		}

		internal string TrimIfNotNull(string x)
		{
			// Null passes through rather than throwing on Trim.
			if (x == null)
			{
				return null;
			}
			return x.Trim();
		}

		public static readonly StringHelpers.StringCallbacks Instance = new StringHelpers.StringCallbacks();

		public static Func<string, bool> NotBlankTest;

		public static Func<string, string> Trimmer;
	}
}
