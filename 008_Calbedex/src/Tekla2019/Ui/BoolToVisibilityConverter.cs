/*
 * Turns a boolean into WPF Visibility for data bindings: true gives Visible and false gives
 * Collapsed, with the Invert flag swapping the two.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace App.ExportWizard
{
	public sealed partial class BoolToVisibilityConverter : IValueConverter
	{
		private bool invert;

		public bool Invert
		{
			get
			{
				return invert;
			}
			set
			{
				bool unchanged = invert == value;
				if (!unchanged)
				{
					invert = value;
				}
			}
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null value yields null instead of a Visibility.
			if (value == null)
			{
				return null;
			}
			bool shouldInvert = Invert;
			if (shouldInvert)
			{
				// With Invert set, false becomes true and so yields Visible; a non-bool value
				// fails this cast.
				value = !(bool)value;
			}
			if ((bool)value)
			{
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}
	}
}
