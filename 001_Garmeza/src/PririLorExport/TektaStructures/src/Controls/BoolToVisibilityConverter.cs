/*
 * Converts a bool to Visible or Collapsed for WPF bindings, with Inverted swapping the two; null
 * passes through as null, and conversion back throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace PririLorExport
{
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        private bool _invert;

        public bool Inverted
        {
            get => _invert;
            set
            {
                if (_invert == value)
                    return;

                _invert = value;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            // A non-null value that is not a bool throws InvalidCastException on this cast.
            if (Inverted)
                value = !(bool)value;
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
