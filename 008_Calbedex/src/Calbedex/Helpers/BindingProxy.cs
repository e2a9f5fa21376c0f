/*
 * A WPF Freezable that holds one object in the Data dependency property, so it can sit in
 * resources and carry a bound value to elements that cannot bind to it directly.
 */
namespace Calbedex.Plugins.Tekla.Upload.Wizard.Components
{
    using System.Windows;

    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(Resources.GetString(2141027131), typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        /// <summary>
        /// WPF calls this when cloning or freezing, so it must return a new instance of this same
        /// type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get { return this.GetValue(DataProperty); }
            set { this.SetValue(DataProperty, value); }
        }
    }
}
