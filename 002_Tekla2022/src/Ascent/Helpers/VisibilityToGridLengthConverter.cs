/*
 * Converts a Visibility into a grid row or column size, so a hidden element's track collapses to
 * zero and a visible one takes the size written in the converter parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Wizard;

public sealed class VisibilityToGridLengthConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
	{
		// Any value other than Visible, or a non-string parameter, yields a zero-pixel length.
		if (!(value is Visibility visibility) || visibility != Visibility.Visible || !(parameter is string))
		{
			return new GridLength(0.0);
		}
		string text = parameter as string;
		if (text == null)
		{
			return StringTable.Resolve(-1556099080);
		}
		if (text == StringTable.Resolve(-1556099080))
		{
			return new GridLength(0.0, GridUnitType.Auto);
		}
		if (text == StringTable.Resolve(-1556099101))
		{
			return new GridLength(1.0, GridUnitType.Star);
		}
		// A parameter with this suffix has its last character dropped, and the rest is read with
		// the invariant culture as the star weight; non-numeric text throws FormatException.
		if (text.EndsWith(StringTable.Resolve(-1556099101)))
		{
			double stars = double.Parse(text.Substring(0, text.Length - 1), global::System.Globalization.CultureInfo.InvariantCulture);
			return new GridLength(stars, GridUnitType.Star);
		}
		double pixels = double.Parse(text, global::System.Globalization.CultureInfo.InvariantCulture);
		return new GridLength(pixels);
	}

	public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
	{
		// Conversion runs one way only, so a binding that writes back throws.
		throw new NotSupportedException();
	}
}
