using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The building step of an upload into a facility management project (UploadPluginBase.UpdateContext): the building
/// selector page lists the project's FM buildings (the documents of the session's project store), each with the BIM
/// building it is linked to; the user's choice is that BIM building, which becomes the scope of the upload as in
/// BuildingSelectionStep.
/// </summary>
internal sealed class FMBuildingSelector : SelectorStepBase<PluginWeb_Building>
{
    private readonly IUploadController controller;

    public FMBuildingSelector(IUploadController controller, ComponentContext context) : base(controller, context)
    {
        this.controller = controller;
    }

    public ImportOptions GetStructure()
    {
        return BuildPageDefinition();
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
            new BuildingSelectorFMCommands(this)
        };
        options.SetCode(new Uri(string.Join(ResourceStrings.LookupString(-337367521), new string[] { reactViewEndpoint, ResourceStrings.LookupString(-337340146) })).ToString());
        options.SetItems(commands);
        controller.CollectServices(ref commands);
        return options;
    }

    // As in BuildingSelectionStep: the project (Take) and the chosen BIM building (Skip) become the context's query.
    protected override void Apply(PluginWeb_Building building, ComponentContext context)
    {
        QueryOptions query = context.Query ?? new QueryOptions();
        query.Take = controller.GetOptions()?.Revision ?? 0L;
        query.Skip = (long)building.BuildingId;
        context.Query = query;
        context.SetActiveBuildingName(building.Name);
    }

    protected override bool IsAcceptable(PluginWeb_Building building)
    {
        return (long)building.BuildingId > 0L;
    }

    public List<PluginWeb_FMBuilding> LoadBuildings()
    {
        IProjectStore store = controller.GetView().GetSessionModel().ProjectStore();
        List<Document> documents = store?.GetDocuments() ?? new List<Document>();
        return documents.Select(PluginWeb_FMBuilding.From).ToList();
    }

    /// <summary> The BIM building that the FM building is linked to, read again from the project store. </summary>
    public LongId? GetBimBuildingBaseId(int masterId)
    {
        return LoadBuildings().FirstOrDefault(building => building.MasterId == masterId)?.BimBuildingBaseId;
    }

    /// <summary> The BIM building of the project with this base id (null when the project has none). </summary>
    public PluginWeb_Building GetBuildingById(LongId buildingBaseId)
    {
        long projectId = controller.GetOptions()?.Revision ?? 0L;
        return controller.GetView().GetSessionModel().ProgramLink()
            .GetProjectUsers(projectId)
            .Select(PluginWeb_Building.From)
            .FirstOrDefault(building => (long)building.BuildingBaseId == (long)buildingBaseId);
    }
}
