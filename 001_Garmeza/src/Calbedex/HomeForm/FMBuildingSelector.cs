using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The building step of an upload into a facility management project (UploadPluginBase.UpdateContext): the building
/// selector page lists the project's FM buildings (the documents of the session's project store), each with the BIM
/// building it is linked to; the user's choice is that BIM building, which becomes the scope of the upload as in
/// BuildingSelectionStep, whose page and choice it shares.
/// </summary>
internal sealed class FMBuildingSelector : BuildingSelectionStep
{
    public FMBuildingSelector(IUploadController controller, ComponentContext context) : base(controller, context)
    {
    }

    public ImportOptions GetStructure()
    {
        return BuildPageDefinition();
    }

    protected override ServiceCommands CreatePageCommands() => new BuildingSelectorFMCommands(this);

    protected override bool IsAcceptable(PluginWeb_Building building)
    {
        return (long)building.BuildingId > 0L;
    }

    public new List<PluginWeb_FMBuilding> LoadBuildings()
    {
        IProjectStore store = GetController().GetView().GetSessionModel().ProjectStore();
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
        long projectId = GetController().GetOptions()?.Revision ?? 0L;
        return GetController().GetView().GetSessionModel().ProgramLink()
            .GetProjectUsers(projectId)
            .Select(PluginWeb_Building.From)
            .FirstOrDefault(building => (long)building.BuildingBaseId == (long)buildingBaseId);
    }
}
