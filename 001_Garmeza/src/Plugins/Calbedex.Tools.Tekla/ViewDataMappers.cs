using System;
using System.Collections.Generic;

/// <summary> Converts the building models of the building service into the document records of the plug-in (ViewDataService) </summary>
internal static class BuildingModelMapper2
{
    public static DocumentRecord ToDocumentRecord(this BuildingApiClient.ViewBuildingModel model)
    {
        if (model == null)
        {
            return null;
        }
        DocumentRecord record = new DocumentRecord();
        record.SetDocumentId(model.Id);
        record.SetVersion(model.BuildingId);
        record.SetTitle(model.ModelExternalId);
        record.SetOwner(UncommittedModelMapping.ToUploadedModel(model.UncommittedModelInfo));
        record.SetAuthor(model.FileName);
        record.SetCreatedAt(model.UploadDate);
        record.SetCategory(model.PackagePath);
        record.SetFormat(model.GeometrySelection);
        record.SetLanguage(model.FileExternalId);
        record.SetSummary(model.BoundingVolume);
        record.SetAttachment(DrawingInfoExtensions.ToDrawingModel(model.DrawingInfo));
        return record;
    }
}

/// <summary> Converts the level mapping of the building service: its levels and the elevations mapped to them </summary>
internal static class LevelMappingMapper
{
    public static ModelCollections ToModelCollections(this BuildingApiClient.LevelMapping mapping)
    {
        if (mapping == null)
        {
            return null;
        }
        ModelCollections collections = new ModelCollections();
        collections.SetItems(mapping.Levels?.ConvertAll(new Converter<BuildingApiClient.ViewLevel, DrawingStyle>(ViewLevelExtensions.ToDrawingStyle)));
        collections.SetFolders(mapping.ElevationMappings?.ConvertAll(new Converter<BuildingApiClient.ResponseLevelsElevationMapping, Measurement>(ElevationMappingExtensions.ToElevation)));
        return collections;
    }
}

/// <summary> Converts a site of the building service into a project group: its id, name, the products it has and its admin rights </summary>
internal static class SiteMapper
{
    public static ProjectGroup ToProjectGroup(this BuildingApiClient.ViewSite site)
    {
        if (site == null)
        {
            return null;
        }
        ProjectGroup group = new ProjectGroup();
        group.Id = site.ID;
        group.Name = site.Name;
        group.Items = site.Applications?.ConvertAll(application => (Flag)(int)application) ?? new List<Flag>();
        group.Revision = site.AdminSiteRightsID;
        group.Description = site.ProxyUrl;
        return group;
    }
}
