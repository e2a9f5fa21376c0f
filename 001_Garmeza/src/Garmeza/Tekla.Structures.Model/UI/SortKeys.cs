/// <summary>
/// Builds a sort key by left-padding each run of numeric characters with zeros to ten characters,
/// so "A12" becomes "A0000000012" and embedded numbers compare by value under ordinal string
/// comparison. Letter runs are copied unchanged. The class also has a hash helper that mixes
/// integers with multiply-and-add.
/// </summary>
internal sealed class SortKeys
{
    public static string ToSortKey(string a_str)
    {
        if (string.IsNullOrEmpty(a_str))
        {
            return a_str;
        }

        System.Text.StringBuilder stringBuilder = null;
        int start = 0;
        // char.IsNumber also accepts non-ASCII numeric characters, so they form digit runs too.
        bool IsNumber = char.IsNumber(a_str[0]);

        for (int j = 1; j != a_str.Length; j++)
        {
            bool charIsNumber = char.IsNumber(a_str[j]);
            // Each switch between numeric and non-numeric characters flushes the run that just
            // ended.
            if (IsNumber != charIsNumber)
            {
                Split_letter_numbers_add(ref stringBuilder, a_str, start, j - 1, IsNumber);
                start = j;
                IsNumber = charIsNumber;
            }
        }

        // A string that is one non-numeric run is returned as-is, with no builder allocated.
        if (stringBuilder == null && !IsNumber)
        {
            return a_str;
        }

        Split_letter_numbers_add(ref stringBuilder, a_str, start, a_str.Length - 1, IsNumber);
        return stringBuilder.ToString();
    }

    private static void Split_letter_numbers_add(ref System.Text.StringBuilder stringBuilder, string text, int startIndex, int lastIndex, bool number)
    {
        if (stringBuilder == null)
        {
            stringBuilder = new System.Text.StringBuilder(text.Length + 10);
        }

        int runLength = lastIndex - startIndex + 1;
        if (number)
        {
            // Runs of ten or more characters are appended without padding.
            if (runLength < 10)
            {
                stringBuilder.Append(new string('0', 10 - runLength));
            }
        }

        stringBuilder.Append(text.Substring(startIndex, runLength));
    }

    public static int CombineHash(int[] ints)
    {
        // A single element is returned unmixed. An empty array returns 17, and overflow wraps
        // because of unchecked, so [1,2] gives 17*23+1=392, then 392*23+2=9018.
        if (ints.Length == 1)
        {
            return ints[0];
        }

        unchecked
        {
            int hash = 17;
            foreach (int value in ints)
            {
                hash = hash * 23 + value;
            }

            return hash;
        }
    }
}
