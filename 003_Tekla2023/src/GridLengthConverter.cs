/*
 * Turns a visibility into a grid row or column size, so that a hidden element's row or column gets
 * zero size.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace App.Wizard
{
    public sealed class GridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is read only when the bound value is Visible; any other visibility, or
            // a parameter that is not a string, falls through to zero pixels.
            if (value is Visibility && (Visibility)value == Visibility.Visible && parameter is String)
            {
                string text = parameter as string;
                if (text == null)
                {
                    return ResourceStrings.GetString(1300094482);
                }
                if (text == ResourceStrings.GetString(1300094473))
                {
                    return new GridLength(1, GridUnitType.Star);
                }
                else if (text == ResourceStrings.GetString(1300094482))
                {
                    return new GridLength(0, GridUnitType.Auto);
                }
                else if (text.EndsWith(ResourceStrings.GetString(1300094473)))
                {
                    // The last character is dropped and the rest is parsed as the star weight,
                    // using the current culture; text that is not a number throws FormatException.
                    double stars = Double.Parse(text.Substring(0, text.Length - 1));
                    return new GridLength(stars, GridUnitType.Star);
                }
                else
                {
                    // Plain numbers are pixel sizes: for example, "150" gives a fixed length of
                    // 150.
                    double pixels = Double.Parse(text);
                    return new GridLength(pixels);
                }
            }

            return new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter only works one way, from visibility to length.
            throw new NotSupportedException();
        }

    }
}
