/*
 * Supplies building data to a web view session. GetInfo builds a DrawingRequest with fixed sizes,
 * the session handle and a description URL made from the session id. It also registers a
 * BuildingSelectorCommands bound to this provider. LoadBuildings asks the project API for the
 * current user's versions and maps each one to a PluginWeb_Building.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class BuildingListProvider : BuildingUploadBase<
    Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Building>
{
    private readonly IWebViewSession _session;

    public BuildingListProvider(IWebViewSession session, FileCollection files) : base(
        session, files)
    {
        _session = session;
    }

    public override DrawingRequest GetInfo()
    {
        DrawingRequest ui = new DrawingRequest();
        ui.SetLabel(StringPool.GetString(744378885));
        ui.SetRows(700);
        ui.SetDepth(720);
        ui.SetColumns(500);
        ui.SetLevel(600);
        ui.SetHandle(_session.GetHandle());

        string url = _session.GetSessionId() + StringPool.GetString(744420579);

        List<ServiceCommands> commands = new List<ServiceCommands>() { new Calbedex.Plugins.Core.Upload.RPC.Commands.BuildingSelectorCommands(this) };
        // The url and a fixed segment are joined by a pooled separator, then passed through Uri,
        // which throws if the result is not a valid absolute URI.
        ui.SetDescription(new Uri(string.Join(StringPool.GetString(744416573), new[] { url, StringPool.GetString(744378924) })).ToString());
        ui.SetItems(commands);
        _session.CollectItems(ref commands);
        return ui;
    }

    public List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Building> LoadBuildings()
    {
        IProjectApi projectApi = _session.GetProject().GetContext().GetProjectApi();
        // With no user, 0 is sent as the user id.
        long userId = _session.GetUser()?.Id ?? 0L;
        try
        {
            return projectApi
                .ListVersions(userId)
                .Select(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Building.From).ToList();
        }
        catch (Layers.ServerExceptionBase e)
        {
            // Only server errors are handled here: the user sees a danger notification, the error
            // is logged, and an empty list is returned. Any other exception propagates.
            _session.GetTransport().ShowNotification(MessageDispatcher.NotificationKind.danger);
            Logger.LogFatal(StringPool.GetString(744378958), e);
        }
        return new List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Building>();
    }
}
