/// <summary>
/// Holds one public static int that any code may read or reassign.
/// </summary>
internal sealed class HashConstants
{
    public static int HashSeed = 734003200;
}
