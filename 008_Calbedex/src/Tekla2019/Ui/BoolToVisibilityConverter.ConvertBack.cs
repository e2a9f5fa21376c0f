using System;
using System.Globalization;
using System.Windows;

namespace App.ExportWizard
{
	// The other half of BoolToVisibilityConverter: turns a Visibility back into the bool it stands for
	// (Visible -> true, otherwise false), inverted when Invert is set, as Convert does.
	public sealed partial class BoolToVisibilityConverter
	{
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is Visibility))
			{
				return null;
			}
			bool visible = (Visibility)value == Visibility.Visible;
			return Invert ? !visible : visible;
		}
	}
}
