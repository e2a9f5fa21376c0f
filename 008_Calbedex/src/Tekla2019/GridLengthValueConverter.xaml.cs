/*
 * Maps a Visibility value to a GridLength: zero when the value is not Visible, otherwise the size
 * written in the converter parameter. Converting back is not supported.
 */
namespace App.ExportWizard
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    public sealed class GridLengthValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A missing or non-string parameter also gives zero.
            if (!(value is Visibility && (Visibility)value == Visibility.Visible) || !(parameter is string))
            {
                return new GridLength(0);
            }

            string id = parameter as string;

            switch (id)
            {
                case null:
                return "*";
                // A lone * gives Auto, and *! gives one star unit.
                case "*":
                return new GridLength(0, GridUnitType.Auto);
                case "*!":
                return new GridLength(1.0, GridUnitType.Star);
                default:
                {
                    // Example: 2* gives two star units and 120 gives 120 pixels; double.Parse uses
                    // the current culture and throws on text that is not a number.
                    if (id.EndsWith("*")) {
                        double stars = double.Parse(id.Substring(0, id.Length - 1));
                        return new GridLength(stars, GridUnitType.Star);
                    }
                    double pixels = double.Parse(id);
                    return new GridLength(pixels);
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { throw new NotSupportedException(); }
    }
}
