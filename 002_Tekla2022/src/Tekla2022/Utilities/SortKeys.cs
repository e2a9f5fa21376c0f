/*
 * Builds natural sort keys by zero-padding digit runs, and combines integer hashes.
 */
using System.Text;

internal sealed class SortKeys
{
    /// <summary>
    /// Splits the text into runs of digits and non-digits and pads each digit run to ten
    /// characters. For example, "a7b12" becomes "a0000000007b0000000012". Text with no digits is
    /// returned unchanged, and null or empty is returned as it is.
    /// </summary>
    public static string ToNaturalSortKey(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        StringBuilder builder = null;
        int segmentStart = 0;
        bool isNumeric = char.IsNumber(text[0]);
        for (int i = 1; i != text.Length; i++)
        {
            bool currentIsNumeric = char.IsNumber(text[i]);
            if (isNumeric != currentIsNumeric)
            {
                AppendSegment(ref builder, text, segmentStart, i - 1, isNumeric);
                segmentStart = i;
                isNumeric = currentIsNumeric;
            }
        }

        // A null builder here means no run boundary was found, so the whole text is one non-digit
        // run and needs no copy.
        if (builder == null && !isNumeric)
            return text;

        AppendSegment(ref builder, text, segmentStart, text.Length - 1, isNumeric);
        return builder.ToString();
    }

    private static void AppendSegment(ref StringBuilder builder, string text, int start, int end, bool isNumeric)
    {
        if (builder == null)
            builder = new StringBuilder(text.Length + 10);

        int length = end - start + 1;
        // Runs of ten or more digits are appended unpadded, so they compare only by length and
        // characters.
        if (isNumeric && length < 10)
            builder.Append(new string('0', 10 - length));

        builder.Append(text.Substring(start, length));
    }

    /// <summary>
    /// One value is returned as it is. Otherwise the hash starts at 17 and each value is folded in
    /// as hash*23+value: [1,2] gives 392, then 9018. An empty array returns 17.
    /// </summary>
    public static int CombineHash(int[] values)
    {
        if (values.Length == 1)
            return values[0];

        int hash = 17;
        foreach (int value in values)
            hash = hash * 23 + value;

        return hash;
    }
}
