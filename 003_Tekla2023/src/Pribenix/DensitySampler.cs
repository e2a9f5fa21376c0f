/*
 * Picks out the shapes that crowd into a small part of their joint extent. Each shape drops five
 * sample points (box center and four corners) into a grid over the input's smallest bounding box,
 * and cells whose counts pass a shape-count threshold mark dense areas. If the grid is mostly
 * empty, the shapes near dense cells are returned; otherwise the input list is returned.
 */
using System;
using System.Collections.Generic;

internal static class DensitySampler
{
	public static List<Shape> Sample(List<Shape> prim)
	{
		// A cell counts as dense only with more samples than five times 90% of the shape count.
		int num = (int)((float)prim.Count * 0.9f) * 5;
		BoundingBox smallestBBox = BoundsCalculator.GetSmallestBBox(prim, false, true, null);
		int num2;
		int num3;
		// The longer side gets 32 cells and the shorter side proportionally fewer, clamped to
		// 1..32; for a 200 by 50 box this gives 32 by 8.
		if (smallestBBox.Size().X / smallestBBox.Size().Y > 1.0)
		{
			num3 = 32;
			num2 = Math.Min(32, Math.Max(1, (int)(32.0 / smallestBBox.Size().X * smallestBBox.Size().Y)));
		}
		else
		{
			num2 = 32;
			num3 = Math.Min(32, Math.Max(1, (int)(32.0 / smallestBBox.Size().Y * smallestBBox.Size().X)));
		}
		int[,] array = new int[num3, num2];
		double num4 = new BoundingBox().Max.X;
		foreach (Shape primitive in prim)
		{
			BoundingBox rect2D = new BoundingBox();
			primitive.GetBoundingBox(rect2D);
			Point2D[] array2 = new Point2D[]
			{
				rect2D.Center() - smallestBBox.Min,
				rect2D.Min - smallestBBox.Min,
				new Point2D(rect2D.Max.X, rect2D.Min.Y) - smallestBBox.Min,
				new Point2D(rect2D.Min.X, rect2D.Max.Y) - smallestBBox.Min,
				rect2D.Max - smallestBBox.Min
			};
			for (int i = 0; i < array2.Length; i++)
			{
				Point2D point = array2[i];
				// Offsets are scaled to a cell index and clamped, so points on the far edge fall
				// into the last cell.
				int num5 = Math.Min(num3 - 1, Math.Max(0, (int)(point.X / smallestBBox.Size().X * (double)num3)));
				int num6 = Math.Min(num2 - 1, Math.Max(0, (int)(point.Y / smallestBBox.Size().Y * (double)num2)));
				array[num5, num6]++;
			}
		}
		int num7 = num3 * num2;
		float num8 = 0f;
		List<Shape> list = new List<Shape>();
		bool flag = false;
		for (int j = 0; j < num3; j++)
		{
			for (int k = 0; k < num2; k++)
			{
				if (array[j, k] < 1)
				{
					num8 += 1f;
				}
				if (array[j, k] > num)
				{
					Point2D point2 = new Point2D((double)j * smallestBBox.Size().X / (double)num3 + smallestBBox.Size().X / (double)num3 / 2.0 + smallestBBox.Min.X, (double)k * smallestBBox.Size().Y / (double)num2 + smallestBBox.Size().Y / (double)num2 / 2.0 + smallestBBox.Min.Y);
					Point2D point3 = new Point2D(smallestBBox.Size().X / (double)num3, smallestBBox.Size().Y / (double)num2);
					// A shape is collected once for each dense cell whose center lies within one
					// cell size of its box center, so the result may repeat shapes.
					foreach (Shape primitive2 in prim)
					{
						BoundingBox rect2D2 = new BoundingBox();
						primitive2.GetBoundingBox(rect2D2);
						if (rect2D2.Max.X == num4 || (Math.Abs(point2.X - rect2D2.Center().X) < point3.X && Math.Abs(point2.Y - rect2D2.Center().Y) < point3.Y))
						{
							list.Add(primitive2);
						}
					}
					flag = true;
				}
			}
		}
		// The dense cells are used only when over 90% of cells got no sample.
		if (num8 / (float)num7 > 0.9 && flag)
		{
			return list;
		}
		return prim;
	}
}
