/*
 * Sets a control's background from a resource lookup, and loads a XAML view into an existing
 * element by reaching non-public WPF methods through reflection. LoadViewComponent builds a
 * relative URI from the assembly name and the lower-cased view name. It opens that URI's package
 * part stream and resolves the URI against the application base URI. It then passes the stream,
 * the parser context and the target element to the XAML reader.
 */
using System.Windows;
using System.Windows.Markup;
using System.Reflection;
using System.IO;
using System;
using System.IO.Packaging;
using System.Windows.Navigation;
// ReSharper disable All

public static class WindowHelper
{
    /// <summary>Gives the window the background brush that its resources hold under the key (windows of 003: IssueWindow).</summary>
    public static void SetBackgroundResource(System.Windows.Controls.Control control, string resourceKey)
    {
        // A missing resource, or one that is not a Brush, leaves the background unchanged.
        if (control.TryFindResource(resourceKey) is System.Windows.Media.Brush brush)
            control.Background = brush;
    }

    public static void LoadViewComponent(
        this FrameworkElement element,
        string resourceName)
    {
        string sleepUrl = resourceName.ToLower();
        string executingAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
        string constructedAssetName = StringPool.GetString(744416573) + executingAssemblyName + StringPool.GetString(744397850) + sleepUrl +
                                      StringPool.GetString(744397832);

        try
        {
            var constructedAssetUri = new Uri(constructedAssetName, UriKind.Relative);


            var methodUsed =
                typeof(Application).GetMethod(StringPool.GetString(744397884), BindingFlags.Static | BindingFlags.NonPublic);
            var streamName = ((PackagePart)methodUsed.Invoke(
                null, new object[1]
                {
                    constructedAssetUri
                })).GetStream();


            var baseUri = (Uri)typeof(BaseUriHelper).GetProperty(StringPool.GetString(744397919), BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
            Uri finalUri = new Uri(baseUri, constructedAssetUri);
            // The parser context's base URI lets relative references inside the XAML resolve
            // against the view's own location.
            var parserContext = new ParserContext { BaseUri = finalUri };

            // If this non-public method is not found, the null-conditional call skips loading
            // without raising an error.
            typeof(XamlReader).GetMethod(StringPool.GetString(744397896), BindingFlags.Static | BindingFlags.NonPublic)
              ?.Invoke(
                    null, new object[4]
                    {
                        streamName, parserContext,
                        element, true
                    });
        }
        catch (Exception ex)
        {
            // Any failure is logged and then rethrown with its original stack.
            Logger.LogFatal(StringPool.GetString(744397947), ex);
            throw;
        }
    }
}
