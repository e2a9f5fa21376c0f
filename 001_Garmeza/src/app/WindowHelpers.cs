using System;
using System.Windows;

namespace App
{
    /// <summary>
    /// Loads the XAML of a window or control (what a generated InitializeComponent does): the markup compiled
    /// into the assembly as a resource, named by its pack URI relative to the assembly
    /// ("/Garmeza;component/&lt;path of the .xaml&gt;").
    /// </summary>
    internal static class WindowHelpers
    {
        public static void Initialize(object component, string resourceUri)
        {
            Application.LoadComponent(component, new Uri(resourceUri, UriKind.Relative));
        }
    }
}
