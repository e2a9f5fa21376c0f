internal sealed partial class PaperSize
{
    /// <summary>A page of the given width and height (points), its lower left corner at the origin.</summary>
    public PaperSize(float width, float height) : this(0f, 0f, width, height)
    {
    }

    /// <summary>A copy of <paramref name="other"/>, with its rotation.</summary>
    public PaperSize(PaperSize other) : this(other.Left, other.Top, other.Right, other.Bottom, other.GetRotation())
    {
        Extra = other.Extra;
    }
}
