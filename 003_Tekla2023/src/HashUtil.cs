/// <summary>
/// Folds ints into one hash: rotate left five bits, add the prior hash, XOR each value.
/// </summary>
internal static class HashUtil
{
    public static int ComputeHash(int[] values)
    {
        int hash = 0;
        foreach (int value in values)
        {
            hash = ((hash << 5 | (int)((uint)hash >> 27)) + hash) ^ value;
        }

        return hash;
    }
}
