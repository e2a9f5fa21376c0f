/*
 * Immutable value struct bundling one Point2 with two TreeNode3 values, all assigned once in the
 * constructor.
 */
#nullable enable

internal readonly struct Triplet
{
    public readonly Point2 Primary;

    public readonly TreeNode3 Secondary;

    public readonly TreeNode3 Tertiary;

    public Triplet(Point2 primary, TreeNode3 secondary, TreeNode3 tertiary)
    {
        Primary = primary;
        Secondary = secondary;
        Tertiary = tertiary;
    }
}
