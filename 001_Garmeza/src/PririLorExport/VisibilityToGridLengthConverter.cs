/*
 * Converts a Visibility to a grid row or column size. Any value that is not Visible, or a
 * parameter that is not a string, yields zero, and otherwise the string parameter sets the size.
 * Only one-way binding is supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PririLorExport
{
	public sealed class VisibilityToGridLengthConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is Visibility) || (Visibility)value != Visibility.Visible || !(parameter is string))
			{
				return new GridLength(0.0);
			}
			string text = parameter as string;
			if (text == null)
			{
				return "Auto";
			}
			if (text == "Auto")
			{
				return new GridLength(0.0, GridUnitType.Auto);
			}
			if (text == "*")
			{
				return new GridLength(1.0, GridUnitType.Star);
			}
			// A trailing star gives a weighted star size, so "2.5*" becomes 2.5 star, while plain
			// text such as "120" is pixels, both parsed with the invariant culture.
			if (text.EndsWith("*"))
			{
				double stars = double.Parse(text.Substring(0, text.Length - 1), CultureInfo.InvariantCulture);
				return new GridLength(stars, GridUnitType.Star);
			}
			double pixels = double.Parse(text, CultureInfo.InvariantCulture);
			return new GridLength(pixels);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
