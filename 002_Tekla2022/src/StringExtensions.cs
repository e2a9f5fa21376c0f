/*
 * String helpers for sort keys, casing, trimming, joining, parsing and file-name cleanup; each is
 * a standalone static method, and the only shared state is a cached filter delegate used by
 * JoinNonEmpty.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

internal static class StringExtensions
{
	public static string Canonicalize(this string value)
	{
		return SortKeys.ToNaturalSortKey(value);
	}

	/// <summary>
	/// Returns the same natural sort key as Canonicalize.
	/// </summary>
	public static string CanonicalizeStrict(this string value)
	{
		return SortKeys.ToNaturalSortKey(value);
	}

	public static string ToTitleCase(this string value)
	{
		if (value == null)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		// The flag stays set across digits and punctuation until a letter is met, so "1abc def"
		// becomes "1Abc Def".
		bool flag = true;
		string text = value;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (flag && char.IsLetter(c))
			{
				stringBuilder.Append(char.ToUpper(c));
				flag = false;
			}
			else
			{
				stringBuilder.Append(c);
			}
			if (char.IsWhiteSpace(c))
			{
				flag = true;
			}
		}
		return stringBuilder.ToString();
	}

	public static string TrimOrNull(this string value)
	{
		if (value != null)
		{
			value = value.Trim();
		}
		// Whitespace-only input trims to empty and therefore also yields null.
		if (!string.IsNullOrEmpty(value))
		{
			return value;
		}
		return null;
	}

	public static string JoinNonEmpty(string separator, params object[] values)
	{
		string text = separator;
		Func<object, bool> filter = StringExtensions.NonEmptyFilterCache.NonEmptyFilter;
		if (filter == null)
		{
			filter = (StringExtensions.NonEmptyFilterCache.NonEmptyFilter = new Func<object, bool>(StringExtensions.NonEmptyFilterCache.Instance.IsNonEmpty));
		}
		// Nulls and values whose ToString is empty are dropped, so (", ", "a", null, "", 5) gives
		// "a, 5".
		return string.Join<object>(text, values.Where(filter));
	}

	public static int? ToNullableInt(this string value)
	{
		int number;
		// Null, non-numeric and out-of-range text all give null instead of throwing.
		if (!int.TryParse(value, out number))
		{
			return null;
		}
		return new int?(number);
	}

	public static string RemoveInvalidFileNameChars(this string value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		// Splitting on every invalid character and concatenating the pieces removes those
		// characters.
		return string.Concat(value.Split(Path.GetInvalidFileNameChars()));
	}

	[Serializable]
	private sealed class NonEmptyFilterCache
	{
		internal bool IsNonEmpty(object element)
		{
			string text = (element != null) ? element.ToString() : null;
			return !string.IsNullOrEmpty(text);
		}

		public static Func<object, bool> NonEmptyFilter;

		public static readonly StringExtensions.NonEmptyFilterCache Instance = new StringExtensions.NonEmptyFilterCache();
	}
}
