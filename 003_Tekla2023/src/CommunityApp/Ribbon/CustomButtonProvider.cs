/*
 * Builds one ribbon button on each GetButton call, with a fixed id and icon, sort priority 10,
 * default placement and a localized name. SetButtonState applies the given ids to the selection it
 * is passed.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class CustomButtonProvider : IRibbonButtonProvider
{
    public void SetButtonState(ObjectSelection selection, List<string> ids)
    {
        selection.Select(ids);
    }

    public PluginWeb_CustomButton GetButton()
    {
        PluginWeb_CustomButton button = new PluginWeb_CustomButton();
        button.Id = StringTable.Get(-260640580);
        button.Icon = StringTable.Get(-260666797);
        button.SortPriority = 10;
        button.Name = MessageFactory.Message072.GetText();
        button.Placement = ButtonPlacement.Default;
        return button;
    }
}
