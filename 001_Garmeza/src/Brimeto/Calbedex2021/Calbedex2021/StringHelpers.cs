internal static partial class StringHelpers
{
	/// <summary>
	/// Forwards the separator and the array unchanged to StringExtensions.JoinNonEmpty.
	/// </summary>
	public static string JoinNonEmpty(string separator, string[] values)
	{
		return StringExtensions.JoinNonEmpty(separator, values);
	}
}
