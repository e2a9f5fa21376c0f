/// <summary>
/// Mixes hash codes in order: each step rotates the total left five bits, adds the total, then XORs
/// in the next code. No codes gives 0.
/// </summary>
internal static class HashCombiner
{
    public static int Combine(params int[] hashCodes)
    {
        int hash = 0;

        foreach (var hashCode in hashCodes)
        {
            hash = ((hash << 5) | (int)((uint)hash >> 27)) + hash ^ hashCode;
        }

        return hash;
    }
}
