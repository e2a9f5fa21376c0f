/*
 * Converts a Visibility into a GridLength so a bound grid row or column shrinks to nothing unless
 * visible; the string parameter picks the visible size (auto, star weight or pixels), and parsing
 * uses invariant culture, so decimals use '.'.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace a
{
    public sealed partial class VisibilityToGridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-Visibility values, Hidden, Collapsed and any non-string parameter all give a
            // zero-pixel length.
            if (!(value is Visibility) || !((Visibility)value == Visibility.Visible) || !(parameter is string))
            {
                return new GridLength(0.0);
            }
            string text = parameter as string;
            if (text == null)
            {
                return StringTable.GetString(-822503999);
            }
            if (text == StringTable.GetString(-822503999))
            {
                return new GridLength(0.0, GridUnitType.Auto);
            }
            if (text == StringTable.GetString(-822570575))
            {
                return new GridLength(1.0, GridUnitType.Star);
            }
            if (text.EndsWith(StringTable.GetString(-822570575)))
            {
                // Drops the final character and parses the rest as the star weight, so an
                // unparsable prefix throws FormatException.
                double starValue = double.Parse(text.Substring(0, text.Length - 1), CultureInfo.InvariantCulture);
                return new GridLength(starValue, GridUnitType.Star);
            }
            // Any other text is a pixel size, e.g. "120" gives 120 pixels.
            double pixelValue = double.Parse(text, CultureInfo.InvariantCulture);
            return new GridLength(pixelValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new NotSupportedException();
        }
    }
}
