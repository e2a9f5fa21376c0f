using System;
using System.Windows;

/// <summary>
/// Loads the XAML of a screen into its code-behind object (what the generated InitializeComponent does), from the
/// screen's resource address: <c>ComponentLoader.Load(this, uri)</c> in the older 002 screens.
/// </summary>
internal static class ComponentLoader
{
    public static void Load(object component, string resourceUri)
    {
        Application.LoadComponent(component, new Uri(resourceUri, UriKind.Relative));
    }

    public static void gdu(object component, string resourceUri)
    {
        Load(component, resourceUri);
    }
}
