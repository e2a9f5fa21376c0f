/*
 * Turns a boolean binding value into Visible or Collapsed for WPF, flipping it first when
 * IsInverted is set, and converts one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ChangeSummary
{
    public sealed class InverseBooleanToVisibilityConverter : IValueConverter
    {
        public bool IsInverted { get; set; } = false;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Null gives null rather than a Visibility, and any other non-bool value throws on the
            // casts below.
            if (value == null)
                return null;

            // With IsInverted set, true maps to Collapsed and false maps to Visible.
            if (IsInverted)
                value = !(bool)value;

            if ((bool)value)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
