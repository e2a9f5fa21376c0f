/*
 * Supplies a custom toolbar button definition. When the button filter is applied, it builds a
 * drawing request from the plugin's upload controller and hands the resulting service client back
 * to the plugin.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class CommentsButtonProvider : ICustomButtonSource
{
	public void ApplyButtonFilter(UploadPluginBase plugin, List<string> arguments)
	{
		PluginUploadController controller = new PluginUploadController(plugin);
		DrawingRequest request = controller.GetInfo();
		// The callback is attached before the request is passed on, so the client is created from
		// a request that already carries it.
		request.SetCallback(plugin.CheckClientServices);
		IServiceClient toolbarItem = plugin.__n5bb0df9f689d9a12066edeb2().__ne050902c61547bcb3cd1ad15<DrawingRequest>(request);
		plugin.__n5bb0df9f689d9a12066edeb2().__n6e444a43a2702836ae584039(toolbarItem);
	}

	public PluginWeb_CustomButton __n1dfece08279bdaee22018274()
	{
		// Id and Icon come from pooled strings, while sort priority and placement are fixed.
		return new PluginWeb_CustomButton
		{
			Id = StringPool.GetString(744366491),
			Icon = StringPool.GetString(744366467),
			Name = CommandFactory.mte.__n491ece08d252976eeff24f75(),
			SortPriority = 3,
			Placement = ButtonPlacement.mtf
		};
	}
}
