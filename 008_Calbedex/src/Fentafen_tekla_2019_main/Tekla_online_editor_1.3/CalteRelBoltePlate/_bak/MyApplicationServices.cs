/*
 * Turns a boolean binding value into WPF visibility: true shows the element and false collapses
 * it, with the Inverted flag swapping the two. Null passes through as null, and converting back is
 * not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace a
{
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        private bool inverted;
        public bool Inverted
        {
            get
            {
                return this.inverted;
            }
            set
            {
                bool unchanged = this.inverted == value;
                if (!unchanged)
                {
                    this.inverted = value;
                }
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value yields null rather than any Visibility.
            bool isNull = value == null;
            object result;
            if (isNull)
            {
                result = null;
            }
            else
            {
                bool invert = this.Inverted;
                if (invert)
                {
                    // The value must be a boxed bool; any other type fails this cast.
                    value = !(bool)value;
                }
                bool isVisible = (bool)value;
                if (isVisible)
                {

                    return Visibility.Visible;
                }

                // Collapsed, not Hidden, so the element gives up its layout space.
                return Visibility.Collapsed;
            }

            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that writes back to its source throws here.
            throw new NotSupportedException();
        }
    }
}
