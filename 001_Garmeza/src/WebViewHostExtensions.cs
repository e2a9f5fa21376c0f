using System;
using System.Collections.Generic;

/// <summary>
/// Opening the web page of a step (a building selection, the base points, the property mapping...) on the web view host.
/// </summary>
public static class WebViewHostExtensions
{
    /// <summary>
    /// Makes the window of the page that <paramref name="options"/> describe (title, height, width, minimum height and
    /// width, owner window) and registers it on the host with the options' commands and page address; the host
    /// navigates it there. LaunchPlugin shows it.
    /// </summary>
    internal static IWebViewHost2 RegisterPlugin(this IWebViewHost host, ImportOptions options)
    {
        ValueRange range = new ValueRange
        {
            label = options.GetName(),
            description = string.IsNullOrEmpty(options.GetDescription()) ? options.GetName() : options.GetDescription(),
            rank = options.GetIndex(),
            level = options.GetLevel(),
            minimum = options.GetOffset(),
            maximum = options.GetPriority(),
            isEnabled = options.GetIsEnabled(),
            handle = options.GetHandle()
        };
        App.WebViewWindow window = new App.WebViewWindow(range);
        Uri source = string.IsNullOrEmpty(options.GetCode()) ? null : new Uri(options.GetCode());
        host.RegisterPlugin(window, options.GetItems() ?? new List<ServiceCommands>(), source);
        return window;
    }

    /// <summary>The same, for the callers that name the options' type (RegisterPlugin&lt;ImportOptions&gt;(options)).</summary>
    internal static IWebViewHost2 RegisterPlugin<TOptions>(this IWebViewHost host, TOptions options)
    {
        return RegisterPlugin(host, (object)options as ImportOptions);
    }
}
