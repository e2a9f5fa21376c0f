/*
 * Provides a ribbon button on the add-ins default toolbar and, when its state is set, opens a
 * plugin window. The settings come from a BasepointSelector built on the selection model and its
 * context. They are passed to an object obtained from the model to create the window. The window
 * is then handed back to that same object.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class ButtonFactory : IRibbonButtonProvider
{
	public static void RegisterButton(ObjectSelection model, xd context)
	{
		BasepointSelector selector = new BasepointSelector(model, context);
		// Settings must be read first, because the window below is created from them.
		UploadSettings settings = selector.__ndfefbac3a0a98a4f3d0bc75c();
		IPluginWindow window = model.__n3e91444f01364ee5df311ead().__n7544a5beafa9bd519677538c(settings);
		model.__n3e91444f01364ee5df311ead().__n1e9499fcbd028d96a675a188(window);
	}

	public void SetButtonState(ObjectSelection modelInf, System.Collections.Generic.List<string> selectedIds)
	{
		// The context is taken from the selection model itself rather than passed in by the
		// caller.
		RegisterButton(modelInf, modelInf.__ncdb87b6541329ff67996190d().tfg);
	}

	public PluginWeb_CustomButton GetButton()
	{
		PluginWeb_CustomButton pluginWeb_CustomButton = new PluginWeb_CustomButton();
		pluginWeb_CustomButton.Id = StringTable.GetString(-260640623);
		pluginWeb_CustomButton.Icon = StringTable.GetString(-260640631);
		pluginWeb_CustomButton.Name = MessageFactory.Message109.__nd8b6a5df4b3599cb60a9c1ae();
		pluginWeb_CustomButton.SortPriority = 5;
		pluginWeb_CustomButton.Placement = PluginWeb_CustomButton_Placement.ribbonGroup_addIns_defaultToolbar;
		return pluginWeb_CustomButton;
	}
}
