/*
 * Holds any object in the bindable Data dependency property, so other bindings can read that value
 * through this Freezable.
 */
using System.Windows;

namespace Calbedex.Plugins.Tekla.Upload.Wizard.Components
{
	public class BindingProxy : Freezable
	{
		public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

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

		/// <summary>
		/// Freezable cloning needs a new instance of this same type.
		/// </summary>
		protected override Freezable CreateInstanceCore()
		{
			return new BindingProxy();
		}
	}
}
