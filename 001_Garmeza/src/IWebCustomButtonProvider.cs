/*
 * Supplies a custom web button and handles its click, given the upload plugin and a list of item
 * strings.
 */
using System.Collections.Generic;
using System.Web;

public interface IWebCustomButtonProvider
{
	Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomButton GetCustomButton();
	void OnCustomButtonClicked(UploadPluginBase plugin, System.Collections.Generic.List<string> items);
}
