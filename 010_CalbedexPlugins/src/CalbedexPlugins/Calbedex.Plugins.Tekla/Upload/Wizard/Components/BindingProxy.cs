/*
 * WPF Freezable exposing a single Data dependency property, default null, that bindings can set
 * and read.
 */
using System;
using System.Windows;

namespace Calbedex.Plugins.Tekla.Upload.Wizard.Components;

public class BindingProxy : Freezable
{

    public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(Object), typeof(BindingProxy), new UIPropertyMetadata(null));

    /// <summary>
    /// Freezable requires this override to create new instances of the derived type, for example
    /// when the object is cloned.
    /// </summary>
    protected override Freezable CreateInstanceCore()
    {
        return new BindingProxy();
    }

    public Object Data
    {
        get { return GetValue(DataProperty); }
        set { SetValue(DataProperty, value); }
    }
}
