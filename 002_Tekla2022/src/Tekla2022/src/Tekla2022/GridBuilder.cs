/*
 * Turns grid spacing text into labelled 2D line segments and maps points through a chain of
 * rotations and offsets. ParseSpacings expands whitespace-separated spacing text into a flat
 * array. BuildXLines and BuildYLines add those spacings up into line positions and stretch each
 * line across the other axis plus the Grid's extensions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tekla.Structures.Model;

public static class GridBuilder
{
	/// <summary>
	/// Lines sit at running sums of xSpacings, so [0, 6000, 6000] gives x = 0, 6000 and 12000. A
	/// line without a label gets an empty name, and Min throws on an empty ySpacings.
	/// </summary>
	private static List<LineSegment2> BuildXLines(Grid grid, double[] xSpacings, double[] ySpacings, string[] labels)
	{
		double start = ySpacings.Min() - grid.ExtensionLeftY;
		double end = ySpacings.Sum() + grid.ExtensionRightY;
		List<LineSegment2> list = new List<LineSegment2>();
		double position = 0.0;
		for (int i = 0; i < xSpacings.Length; i++)
		{
			position += xSpacings[i];
			Point2D startPoint = new Point2D(position, start);
			Point2D endPoint = new Point2D(position, end);
			string name = ((i < labels.Length) ? labels[i] : string.Empty);
			list.Add(new LineSegment2(startPoint, endPoint, name));
		}
		return list;
	}

	/// <summary>
	/// Mirrors BuildXLines: it places horizontal lines at running sums of ySpacings and spans them
	/// across the x extent.
	/// </summary>
	private static List<LineSegment2> BuildYLines(Grid grid, double[] xSpacings, double[] ySpacings, string[] labels)
	{
		double start = xSpacings.Min() - grid.ExtensionLeftX;
		double end = xSpacings.Sum() + grid.ExtensionRightX;
		List<LineSegment2> list = new List<LineSegment2>();
		double position = 0.0;
		for (int i = 0; i < ySpacings.Length; i++)
		{
			position += ySpacings[i];
			Point2D startPoint = new Point2D(start, position);
			Point2D endPoint = new Point2D(end, position);
			string name = ((i < labels.Length) ? labels[i] : string.Empty);
			list.Add(new LineSegment2(startPoint, endPoint, name));
		}
		return list;
	}

	private static double[] ParseSpacings(string text)
	{
		List<double> list = new List<double>();
		string[] tokens = text.Split(Array.Empty<char>(), StringSplitOptions.RemoveEmptyEntries);
		foreach (string token in tokens)
		{
			// A token such as 3*6000 repeats 6000 three times, so "0 3*6000 4500" yields [0, 6000,
			// 6000, 6000, 4500]. The count is read as a double, so 2.5*100 adds two entries and
			// 0*100 adds none.
			if (!token.Contains('*'))
			{
				list.Add(double.Parse(token, CultureInfo.InvariantCulture));
				continue;
			}
			string[] parts = token.Split('*');
			double count = double.Parse(parts[0], CultureInfo.InvariantCulture);
			double spacing = double.Parse(parts[1], CultureInfo.InvariantCulture);
			for (int j = 1; (double)j <= count; j++)
			{
				list.Add(spacing);
			}
		}
		return list.ToArray();
	}

	private static Point2D TransformPoint(Point2D point, double firstAngle, Point2D firstOffset, Point2D secondOffset, Point2D origin, double secondAngle)
	{
		point = Rotate(point, firstAngle);
		point += firstOffset;
		point = Rotate(point, secondAngle);
		point += secondOffset;
		point = GeometryExtensions.Unitize(point);
		// This is a clockwise quarter turn that sends (1, 0) to (0, -1), and it runs after Unitize
		// and before the origin shift.
		point = new Point2D(point.Y, -point.X);
		point += origin;
		return point;
	}

	private static Point2D Rotate(Point2D point, double angle)
	{
		double cos = Math.Cos(angle);
		double sin = Math.Sin(angle);
		// Rotates counter-clockwise by angle in radians, so an angle of π/2 maps (1, 0) to about
		// (0, 1).
		return new Point2D(point.X * cos - point.Y * sin, point.X * sin + point.Y * cos);
	}
}
