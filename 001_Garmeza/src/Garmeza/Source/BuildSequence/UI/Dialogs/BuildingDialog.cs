using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

class BuildingSelectionStep : SelectorStepBase<PluginWeb_Building>
{
    readonly IUploadController controller;

    public BuildingSelectionStep(IUploadController controller, ComponentContext context) : base(controller, context)
    {
        this.controller = controller;
    }

    public override ImportOptions BuildPageDefinition()
    {
        ImportOptions options = new ImportOptions();
        options.SetName(ResourceStrings.LookupString(-337340121));
        options.SetIndex(700);
        options.SetLevel(720);
        options.SetOffset(500);
        options.SetPriority(600);
        options.SetHandle(controller.GetHandle());

        string reactViewEndpoint = controller.GetDisplayName() + ResourceStrings.LookupString(-337363007);
        List<ServiceCommands> commands = new List<ServiceCommands>
        {
            CreatePageCommands()
        };
        options.SetCode(new Uri(string.Join(ResourceStrings.LookupString(-337367521), new string[] { reactViewEndpoint, ResourceStrings.LookupString(-337340146) })).ToString());
        options.SetItems(commands);
        controller.CollectServices(ref commands);
        return options;
    }

    /// <summary>The commands that the building page calls.</summary>
    protected virtual ServiceCommands CreatePageCommands() => new BuildingSelectorCommands(this);

    // The chosen building becomes the scope of the upload: the project (Take) and the building (Skip) of the context's query.
    protected override void Apply(PluginWeb_Building building, ComponentContext context)
    {
        QueryOptions query = context.Query ?? new QueryOptions();
        query.Take = controller.GetOptions()?.Revision ?? 0L;
        query.Skip = (long)building.BuildingId;
        context.Query = query;
        context.SetActiveBuildingName(building.Name);
    }

    public List<PluginWeb_Building> LoadBuildings()
    {
        IPluginWebApi webApi = controller
            .GetView()
            .GetSessionModel()
            .ProgramLink();
        long projectId = controller.GetOptions()?.Revision ?? 0L;
        try
        {
            return webApi
                .GetProjectUsers(projectId)
                .Select(PluginWeb_Building.From)
                .ToList();
        }
        catch (RemoteXmlClient.ValidationException2 e)
        {
            controller.GetUploadResult().ShowKind(Notifier.NoticeKind.danger);
            Logger.LogError(ResourceStrings.LookupString(-337340052), e);
        }

        return new List<PluginWeb_Building>();
    }
}
