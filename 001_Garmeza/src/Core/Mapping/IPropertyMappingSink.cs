/*
 * Sink receiving custom columns or button-provider columns and toggling column visibility.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;

public interface IPropertyMappingSink {
    void AddCustomColumn(PluginWeb_CustomColumn column);

    void AddColumn(IWebCustomButtonProvider provider);

    void SetColumnsVisible(bool visible);
}
