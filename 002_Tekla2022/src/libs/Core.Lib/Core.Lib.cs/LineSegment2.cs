/// <summary>
/// Klasse die eine benannte Strecke darstellt
/// </summary>
public sealed class LineSegment2
{
	private Point2D start;
	private Point2D end;
	private string name;

	/// <summary>
	/// Konstruktor
	/// </summary>
	/// <param name="start"></param>
	/// <param name="end"></param>
	/// <param name="name"></param>
	public LineSegment2(Point2D start, Point2D end, string name)
	{
		SetStart(start);
		SetEnd(end);
		Name = name;
	}

	public Point2D GetStart()
	{
		return start;
	}

	public void SetStart(Point2D value)
	{
		start = value;
	}

	public Point2D GetEnd()
	{
		return end;
	}

	public void SetEnd(Point2D value)
	{
		end = value;
	}

	public string Name
	{
		get { return name; }
		set { name = value; }
	}
}
