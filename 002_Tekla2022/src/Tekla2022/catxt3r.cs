/// <summary>
/// Holds a 2D origin and target, an optional bounding box, an affine transform and an integer index
/// behind paired getters and setters. Shift moves the origin, target, transform and box by the same
/// vector in one call.
/// </summary>
internal sealed class Cursor
{
	private Point2D origin = Point2D.Zero();

	private Point2D target = Point2D.Zero();

	private BoundingBox3 bounds;

	private AffineTransform transform = new AffineTransform();

	private int index;

	public Cursor()
	{
	}

	public Point2D Origin()
	{
		return origin;
	}

	public void SetOrigin(Point2D by)
	{
		origin = by;
	}

	public Point2D Target()
	{
		return target;
	}

	public void SetTarget(Point2D by)
	{
		target = by;
	}

	public BoundingBox3 Parent()
	{
		return bounds;
	}

	public void SetParent(BoundingBox3 by)
	{
		bounds = by;
	}

	public AffineTransform Transform()
	{
		return transform;
	}

	public void SetTransform(AffineTransform by)
	{
		transform = by;
	}

	public int Index()
	{
		return index;
	}

	public void SetIndex(int by)
	{
		index = by;
	}

	public void Shift(Point2D vec)
	{
		SetOrigin(Origin() + vec);
		SetTarget(Target() + vec);
		// The transform object is changed in place by MultiplyBy rather than replaced, so anyone
		// holding the same transform sees the translation.
		Transform().MultiplyBy(AffineTransform.CreateTranslation(vec.X, vec.Y));
		// A null box is skipped. Otherwise its Min and Max are changed on the shared object, so
		// the box moves for every holder of that reference.
		if (Parent() != null)
		{
			Parent().Min += vec;
			Parent().Max += vec;
		}
	}
}
