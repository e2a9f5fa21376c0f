/*
 * Turns a Visibility into a GridLength: a visible element is sized from the string parameter, and
 * anything else gets zero size.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace a {
    public sealed partial class VisibilityToGridLengthConverter : IValueConverter {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            // Any value other than Visible, including null, counts as hidden, and so does a
            // parameter that is not a string.
            bool hidden = !(value is Visibility && (Visibility)value == Visibility.Visible) || !(parameter is string);
            if(hidden) { 
                return new GridLength(0.0); 
            }

            string heightStr = parameter as string;
            if(heightStr is not null) { 
                // Two table strings act as sentinels: the first means Auto size and the second
                // means a single star.
                if (heightStr == StringTable.GetString(258917731)) {
                    return new GridLength(0.0, GridUnitType.Auto);
                }
                if (heightStr == StringTable.GetString(258917742)) {
                    return new GridLength(1.0, GridUnitType.Star);
                }
                // Text ending in the second sentinel drops its last character and parses the rest
                // as a star weight; other text is parsed as pixels using the invariant culture.
                if(heightStr.EndsWith(StringTable.GetString(258917742))) {
                    double starHeight = double.Parse(heightStr.Substring(0, heightStr.Length - 1), System.Globalization.CultureInfo.InvariantCulture);
                    return new GridLength(starHeight, GridUnitType.Star);
                } else {
                    double pixelHeight = double.Parse(heightStr, System.Globalization.CultureInfo.InvariantCulture);
                    return new GridLength(pixelHeight);
                }
            } else { 
                return StringTable.GetString(258917731); 
            }
        }
    }
}
