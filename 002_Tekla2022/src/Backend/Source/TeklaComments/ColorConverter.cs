/*
 * Reads a Tekla model object's representation color and converts such colors into a byte-channel
 * value with a transparency percentage. GetRepresentationColor logs any exception and returns
 * null. ToColorValue maps a null color to DefaultColor, so the two calls can be chained without a
 * null check. ColorsAreEqual compares the colors channel by channel.
 */
using System;

public static class ColorConverter
{
	public static Tekla.Structures.Model.UI.Color GetRepresentationColor(Tekla.Structures.Model.ModelObject modelObject)
	{
		Tekla.Structures.Model.UI.Color result;
		try
		{
			Tekla.Structures.Model.UI.Color color = new Tekla.Structures.Model.UI.Color();
			Tekla.Structures.Model.UI.ModelObjectVisualization.GetRepresentation(modelObject, ref color);
			result = color;
		}
		catch (Exception ex)
		{
			// The exception is logged before the null result is returned, so callers only see null
			// and must handle it.
			Logger.LogFatal(btl.ryd(ex), ex);
			result = null;
		}
		return result;
	}

	public static bool ColorsAreEqual(Tekla.Structures.Model.UI.Color color, Tekla.Structures.Model.UI.Color color2, double roundoffTolerance)
	{
		bool result;
		// Two null colors count as equal, and exactly one null counts as unequal.
		if (color == null && color2 == null)
		{
			result = true;
		}
		else if ((color == null && color2 != null) || (color != null && color2 == null))
		{
			result = false;
		}
		else
		{
			// Each of the four channels must differ by strictly less than the tolerance. With a
			// tolerance of 0, two non-null colors never compare equal, even when they are
			// identical.
			bool flag = Math.Abs(color.Red - color2.Red) < roundoffTolerance;
			bool flag2 = Math.Abs(color.Green - color2.Green) < roundoffTolerance;
			bool flag3 = Math.Abs(color.Blue - color2.Blue) < roundoffTolerance;
			bool flag4 = Math.Abs(color.Transparency - color2.Transparency) < roundoffTolerance;
			result = (flag && flag2 && flag3 && flag4);
		}
		return result;
	}

	public static readonly axp.axw DefaultColor = new axp.axw(127, 127, 127, 127);

	private static byte ToByte(double prm)
	{
		// Scales a 0..1 channel to 0..255. For example, 0.5 becomes 127.5, which Math.Round's
		// default to-even rounding turns into 128. Abs turns a negative input positive before the
		// cast.
		return (byte)Math.Round(Math.Abs(prm * 255.0));
	}

	private static int ToTransparencyPercent(double prm)
	{
		// Shifts the scaled value down by 100. For example, transparency 1.0 gives 0 and 0.25
		// gives 25 - 100 = -75.
		return (int)Math.Round(prm * 100.0 - 100.0);
	}

	public static axp.axw ToColorValue(Tekla.Structures.Model.UI.Color color)
	{
		axp.axw result;
		if (color == null)
		{
			result = ColorConverter.DefaultColor;
		}
		else
		{
			byte r = ColorConverter.ToByte(color.Red);
			byte g = ColorConverter.ToByte(color.Green);
			byte b = ColorConverter.ToByte(color.Blue);
			int t = ColorConverter.ToTransparencyPercent(color.Transparency);
			result = new axp.axw(r, g, b, t);
		}
		return result;
	}
}
