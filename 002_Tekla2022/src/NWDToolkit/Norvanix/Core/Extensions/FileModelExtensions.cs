/// <summary>
/// Copies a model file record field by field into an Annotation and returns null for null input. A
/// missing MasterID becomes the default value before the LongId cast, a missing FolderID becomes -1
/// start ticks, and null Metadata leaves the items null.
/// </summary>
internal static class FileModelExtensions
{
    internal static Annotation ToFileModel(this ModelMetadata modelFile)
    {
        if (modelFile == null)
        {
            return null;
        }

        var fileModel = new Annotation();
        fileModel.SetSelectedProjectId((LongId)modelFile.MasterID.GetValueOrDefault());
        fileModel.Label = modelFile.ExternalID;
        fileModel.SetStartTicks(modelFile.FolderID ?? -1);
        fileModel.SetVersion(modelFile.BuildingModelID);
        fileModel.SetEndTicks(modelFile.BuildingModelBaseID);
        fileModel.SetTitle(modelFile.DrawingExternalID);
        fileModel.SetNote(modelFile.BuildingModelExternalID);
        fileModel.Name = modelFile.Name;
        fileModel.SetCode(modelFile.Version);
        fileModel.SetSource(modelFile.Path);
        fileModel.SetItems(modelFile.Metadata?.ConvertAll<IUserProfile>(MetadataValueMapper.ToDto));

        return fileModel;
    }
}
