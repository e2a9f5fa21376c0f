/*
 * Turns a Visibility into a WPF GridLength, so a grid row or column shrinks to zero unless visible
 * and otherwise takes the size given as the converter parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Calbedex.Plugins.Core_v2.View.Extensions
{
    public sealed class VisibilityToGridLengthConverter : IValueConverter
    {
        public object Convert(object value,
                              Type targetType,
                              object parameter,
                              CultureInfo culture)
        {
            // Hidden, Collapsed, null or non-Visibility values, or a parameter that isn't a
            // string, all give a zero-pixel length.
            if ((value as Visibility?) != Visibility.Visible || !(parameter is string))
            {
                return new GridLength(0);
            };
                string gridLengthParameterString = parameter as string;
            //auto
            //1*
            //{value}
            switch (gridLengthParameterString)
            {
                // Matching is case-sensitive, so "Auto" falls through to the pixel parse and
                // throws.
                case "auto": return new GridLength(0, GridUnitType.Auto);
                case "1*": return new GridLength(1, GridUnitType.Star);
                default:
                    //1*, 2*, ...
                    if (gridLengthParameterString.EndsWith("*"))
                    {
                        // For example "2.5*" drops the star and parses 2.5 with invariant culture,
                        // giving a star weight of 2.5.
                        var starValue = double.Parse(gridLengthParameterString.Substring(0, gridLengthParameterString.Length - 1), CultureInfo.InvariantCulture);
                        return new GridLength(starValue, GridUnitType.Star);
                    }
                    //Any number values
                    var pixelValue = double.Parse(gridLengthParameterString, CultureInfo.InvariantCulture);
                    return new GridLength(pixelValue);
            }
        }

        public object ConvertBack(object value,
                                  Type targetType,
                                  object parameter,
                                  CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
