/*
 * A Freezable that carries any object in its Data dependency property. Because Freezables in
 * resources take part in bindings, XAML can reach a value from outside the element tree through
 * it.
 */
using System.Windows;

namespace Calbedex.Plugins.Tekla.Upload.Wizard.Components
{
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        /// <summary>
        /// Freezable requires this factory, and WPF calls it when it clones the proxy.
        /// </summary>
        protected override System.Windows.Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        /// <summary>
        /// The wrapper only calls GetValue and SetValue, because bindings set the property directly
        /// and skip this code.
        /// </summary>
        public object Data
        {
            get
            {
                return GetValue(DataProperty);
            }
            set
            {
                SetValue(DataProperty, value);
            }
        }
    }
}
