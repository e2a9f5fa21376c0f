/*
 * Maps a Visibility to a grid width: anything not Visible, or a non-string parameter, gives zero;
 * otherwise the parameter string chooses auto, star or pixel sizing.
 */
namespace a {
    using System;
    using System.Windows.Data;
    using System.Windows;
    using System.Globalization;

    public sealed partial class VisibilityToGridLengthConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (!(value is Visibility) || (Visibility)value != Visibility.Visible || !(parameter is string))
                return new GridLength(0);

            string width = parameter as string;
            if (width == StringTable.GetString(1609437891))
                return new GridLength(0, GridUnitType.Auto);
            if (width == StringTable.GetString(1609438014))
                return new GridLength(1.0, GridUnitType.Star);
            if (width.EndsWith(StringTable.GetString(1609438014))) {
                // Drops the final character and parses the rest with invariant culture, so a
                // prefix such as 2.5 becomes a 2.5 star weight; a non-numeric prefix makes
                // double.Parse throw.
                double stars = double.Parse(width.Substring(0, width.Length - 1), CultureInfo.InvariantCulture);
                return new GridLength(stars, GridUnitType.Star);
            }
            // Any other text is read as a pixel count and throws if it isn't a number.
            double pixels = double.Parse(width, CultureInfo.InvariantCulture);
            return new GridLength(pixels);
        }
    }
}
