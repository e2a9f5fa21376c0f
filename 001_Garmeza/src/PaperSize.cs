internal sealed partial class PaperSize
{
    public static readonly PaperSize SizeA0 = new PaperSize(2384f, 3370f);
    public static readonly PaperSize SizeA1 = new PaperSize(1684f, 2384f);
    public static readonly PaperSize SizeA2 = new PaperSize(1191f, 1684f);
    public static readonly PaperSize SizeA3 = new PaperSize(842f, 1191f);
    public static readonly PaperSize SizeA4 = new PaperSize(595f, 842f);
    public static readonly PaperSize SizeA5 = new PaperSize(420f, 595f);
    public static readonly PaperSize SizeA6 = new PaperSize(298f, 420f);
    public static readonly PaperSize SizeA7 = new PaperSize(210f, 298f);
    public static readonly PaperSize SizeA8 = new PaperSize(147f, 210f);
    public static readonly PaperSize SizeA9 = new PaperSize(105f, 147f);
    public static readonly PaperSize SizeA10 = new PaperSize(74f, 105f);

    /// <summary>
    /// Edges of the rectangle; Width and Height are the differences Right minus Left and Bottom
    /// minus Top.
    /// </summary>
    public float Left;
    public float Top;
    public float Right;
    public float Bottom;
    public float Extra;

    /// <summary>
    /// Quarter-turn angle in degrees; the five-argument constructor stores it unchecked, while
    /// SetRotation limits it to 0, 90, 180 or 270.
    /// </summary>
    private int rotation = 0;

    public PaperSize(float left, float top, float right, float bottom)
    {
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
    }

    public PaperSize(float left, float top, float right, float bottom, int rotation) : this(left, top, right, bottom)
    {
        this.rotation = rotation;
    }

    public int GetRotation()
    {
        return rotation;
    }

    /// <summary>
    /// Only an argument of exactly 0, 90, 180 or 270 is kept; any other value, such as 360, 450 or
    /// -90, ends as 0.
    /// </summary>
    public void SetRotation(int rotation)
    {
        this.rotation = rotation % 360;
        switch (rotation)
        {
            case 0:
            case 90:
            case 180:
            case 270:
                break;
            default:
                this.rotation = 0;
                break;
        }
    }

    public float Width()
    {
        return Right - Left;
    }

    public float Height()
    {
        return Bottom - Top;
    }

    /// <summary>
    /// Swapping Left with Top and Right with Bottom exchanges width and height, and the angle
    /// advances by 90, so 270 gives SetRotation(360), which stores 0.
    /// </summary>
    public PaperSize CreateRotatedCopy()
    {
        var p = new PaperSize(Top, Left, Bottom, Right);
        p.SetRotation(rotation + 90);
        return p;
    }
}
