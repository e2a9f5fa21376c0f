/*
 * Reads a model object's colour through the Tekla visualization API, compares two colours within a
 * tolerance, and converts a colour into a MaterialKey. A failed read is logged and returned as
 * null, and converting a null colour gives DefaultColor.
 */
using System;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

public static class ColorHelper
{
    public static readonly ModelXmlExporter.MaterialKey DefaultColor = new ModelXmlExporter.MaterialKey(127, 127, 127, 127);

    public static Color? FetchRepresentation(ModelObject? modelObject)
    {
        Color? result;
        Color color = new Color();
        try
        {
            // GetRepresentation fills the colour through ref. Any exception is logged and turned
            // into null rather than thrown.
            ModelObjectVisualization.GetRepresentation(modelObject, ref color);
            result = color;
        }
        catch (Exception exception)
        {
            Logger.LogError(ExceptionExtensions.ToLogString(exception), exception);
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Two nulls count as similar and one null as different. Otherwise every channel and the
    /// transparency must differ by strictly less than margin, so a margin of 0 never matches.
    /// </summary>
    public static bool AreSimilar(Color? lhs, Color? rhs, double margin)
    {
        if (lhs == null && rhs == null)
        {
            return true;
        }
        if ((lhs == null && rhs != null) || (lhs != null && rhs == null))
        {
            return false;
        }
        bool flag = Math.Abs(lhs.Red - rhs.Red) < margin;
        bool flag2 = Math.Abs(lhs.Green - rhs.Green) < margin;
        bool flag3 = Math.Abs(lhs.Blue - rhs.Blue) < margin;
        bool flag4 = Math.Abs(lhs.Transparency - rhs.Transparency) < margin;
        return flag && flag2 && flag3 && flag4;
    }

    private static byte ToChannel(double value)
    {
        // Scales a channel by 255 and takes its absolute value. For example, 0.5 gives 127.5,
        // which Math.Round rounds to the even 128.
        return (byte)Math.Round(Math.Abs(value * 255.0));
    }

    private static int ToTransparency(double value)
    {
        // Scales by 100 and then subtracts 100. For example, 1.0 gives 0, 0.0 gives -100, and 0.25
        // gives 25 - 100 = -75.
        return (int)Math.Round(value * 100.0 - 100.0);
    }

    public static ModelXmlExporter.MaterialKey ToBoxColor(Color? color)
    {
        if (color == null)
        {
            return ColorHelper.DefaultColor;
        }
        byte value = ColorHelper.ToChannel(color.Red);
        byte value2 = ColorHelper.ToChannel(color.Green);
        byte value3 = ColorHelper.ToChannel(color.Blue);
        int value4 = ColorHelper.ToTransparency(color.Transparency);
        return new ModelXmlExporter.MaterialKey(value, value2, value3, value4);
    }
}
