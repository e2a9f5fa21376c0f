internal static class AlignmentMapper
{
    public static Category ToCategory(this Alignment alignment)
    {
        switch (alignment)
        {
            case Alignment.Left:
                return Category.Left;
            case Alignment.Center:
                return Category.Center;
            case Alignment.Right:
                return Category.Right;
            default:
                return Category.None;
        }
    }
}
