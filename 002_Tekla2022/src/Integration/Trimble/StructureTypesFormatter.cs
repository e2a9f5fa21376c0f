/*
 * Always returns four strings: first, second (with null as empty), and then both joined by a
 * pooled separator in each order. Duplicates are not removed.
 */
using System.Collections.Generic;

internal static class SearchVariantBuilder
{
    public static IReadOnlyCollection<string> BuildPairVariants(string first, string second)
    {
        List<string> variants = new List<string>();
        variants.Add(first ?? string.Empty);
        variants.Add(second ?? string.Empty);
        variants.Add(second + StringPool.GetString(744402098) + first);
        variants.Add(first + StringPool.GetString(744402098) + second);
        return variants;
    }
}
