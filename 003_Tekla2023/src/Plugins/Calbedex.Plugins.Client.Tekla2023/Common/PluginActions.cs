/*
 * Supplies a ribbon button and, when its state is set, opens an UploadSettings window for the
 * given selection, which refreshes that selection when closed.
 */
using System;
using System.Collections.Generic;

using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class PluginActions : IRibbonButtonProvider
{
    public void SetButtonState(ObjectSelection selection, List<string> ids)
    {
        var settingsBuilder = new UploadSettingsBuilder(selection);
        UploadSettings settings = settingsBuilder.Build();
        // The close callback is attached before the window is created, so closing it calls
        // selection.Refresh.
        settings.SetOnClosed(new Action(selection.Refresh));
        // Created and then shown through the same selection's window manager.
        IPluginWindow window = selection.GetWindowManager().CreateWindow<UploadSettings>(settings);
        selection.GetWindowManager().ShowWindow(window);
    }

    public PluginWeb_CustomButton GetButton()
    {
        var button = new PluginWeb_CustomButton();
        button.Id = StringTable.Get(-260640714);
        button.Icon = StringTable.Get(-260640728);
        button.SortPriority = 2;
        button.Name = MessageFactory.Message021.GetText();
        button.Placement = ButtonPlacement.Default;
        return button;
    }
}
