/*
 * Turns a boolean binding value into Visible or Collapsed for WPF, flipping it first when Invert
 * is set. A null value returns null, and the reverse direction returns Binding.DoNothing so the
 * source is never written.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace App.Wizard
{
	
	public sealed class BoolToVisibilityConverter : IValueConverter
	{
		private bool _invert;

		public bool Invert
		{
			get
			{
				bool invert = this._invert;
				return invert;
			}
			set
			{
				if (this._invert == value)
				{
					return;
				}
				this._invert = value;
			}
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			// With Invert set, true becomes Collapsed and false becomes Visible; a non-boolean
			// value throws on the cast.
			if (this.Invert)
			{
				value = !(bool)value;
			}
			if ((bool)value)
			{
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return Binding.DoNothing;
		}
	}
}
