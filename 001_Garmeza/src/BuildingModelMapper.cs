using System.Collections.Generic;

internal static class BuildingModelMapper
{
    internal static UploadRecord ToBuildingModel(this BuildingModelSource source)
    {
        if (source == null)
        {
            return null;
        }
        UploadRecord record = new UploadRecord();
        record.BuildingModelID = source.BuildingModelId;
        record.BuildingModelBaseID = source.BuildingModelBaseId;
        record.FolderID = source.FolderId;
        record.UploadLogID = source.UploadLogId;
        record.Filename = source.Filename;
        List<ProjectRecord2> properties = source.GetProperties();
        record.Properties = properties?.ConvertAll<MetadataValue>(ValueMappingExtensions.ToWireValue);
        return record;
    }
}
