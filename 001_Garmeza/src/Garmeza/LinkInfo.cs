/*
 * Mutable named link between a source and a target Vector2D. The endpoints use get/set methods and
 * the name uses a property; none of them checks its value.
 */
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

public sealed class LinkInfo
{
	private Vector2D source;

	private Vector2D target;

	private string name;

	public LinkInfo(Vector2D source, Vector2D target, string name)
	{
		SetSource(source);
		SetTarget(target);
		Name = name;
	}

	public Vector2D GetSource()
	{
		return source;
	}

	public void SetSource(Vector2D value)
	{
		source = value;
	}

	public Vector2D GetTarget()
	{
		return target;
	}

	public void SetTarget(Vector2D value)
	{
		target = value;
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}
}
