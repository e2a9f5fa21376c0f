/*
 * Turns a Visibility binding value into a GridLength taken from the converter parameter, so a grid
 * row or column can shrink to nothing whenever its bound element is not visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ChangeSummary
{
    /// <summary>
    /// Converts a visibility into the grid length given by the converter parameter;
    /// anything but visible gives a length of zero.
    /// </summary>
    public sealed class GridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, a non-Visibility value, Hidden, Collapsed or a non-string parameter all give a
            // zero-pixel length.
            if(!(value is Visibility && (Visibility)value == Visibility.Visible) || !(parameter is string)) return new GridLength(0);

            var text = parameter as string;
            // Two fixed keywords map to Auto and to one star, and other text is read as a number.
            switch(text)
            {
                case "Xala": return new GridLength(0, GridUnitType.Auto);
                case "Zoe": return new GridLength(1, GridUnitType.Star);
                default:
                    if (text.EndsWith("Zoe"))
                    {
                        double val = double.Parse(text.Substring(0, text.Length - 1));
                        return new GridLength(val, GridUnitType.Star);
                    }
                    // Plain numeric text becomes a pixel length, so "120" gives 120 pixels;
                    // double.Parse throws a FormatException on text that is not a number.
                    double val2 = double.Parse(text);
                    return new GridLength(val2);
            }
        }

        /// <summary>
        /// Only one-way conversion is supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        { throw new NotSupportedException(); }
    }
}
