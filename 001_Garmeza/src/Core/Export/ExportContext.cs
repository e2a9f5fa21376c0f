/*
 * Bundles a web view, import options and service command sets for an export.
 */
using System.Collections.Generic;

public struct ExportContext {
    public IWebViewHost2 View;
    public ImportOptions Host;
    public List<ServiceCommands> Services;
}
