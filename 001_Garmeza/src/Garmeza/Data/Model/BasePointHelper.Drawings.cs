using System.Collections.Generic;
using Tekla.Structures.Drawing;

public static partial class BasePointHelper
{
	/// <summary>All drawings of the open model (Tekla's drawing list), as DrawingExporter looks them up by id.</summary>
	public static List<Drawing> GetDrawings()
	{
		List<Drawing> drawings = new List<Drawing>();
		DrawingEnumerator enumerator = DrawingHandler.Instance.GetDrawings();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current != null)
			{
				drawings.Add(enumerator.Current);
			}
		}
		return drawings;
	}
}
