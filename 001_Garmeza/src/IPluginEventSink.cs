/*
 * Configures itself from a property mapping sink, an upload plugin and file property handlers.
 */
using System.Collections.Generic;
using System.Web;

public interface IPluginEventSink
{
	void Configure(IPropertyMappingSink mappingSink, UploadPluginBase plugin, System.Collections.Generic.List<FilePropertyHandler> handlers);
}
