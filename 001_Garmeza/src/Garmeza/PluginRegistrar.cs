/*
 * Adds a LayoutRenderer column only when IsSameVersion is true for the plugin, then always adds
 * three more columns before calling SetColumnsVisible(false).
 */
using System.Collections.Generic;

internal sealed class PluginRegistrar : IPluginEventSink
{
  public void Configure(
    IPropertyMappingSink sink,
    UploadPluginBase plugin,
    List<FilePropertyHandler> handlers)
  {
    if (UploadPluginBase.IsSameVersion(plugin))
      sink.AddColumn(new LayoutRenderer());
    sink.AddColumn(new UploadHelper());
    sink.AddColumn(new CustomButtonProvider());
    sink.AddColumn(new CustomButtonRegistration());
    sink.SetColumnsVisible(false);
  }
}
