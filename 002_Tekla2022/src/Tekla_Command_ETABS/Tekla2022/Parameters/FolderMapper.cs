// ReSharper disable All

internal static class FolderMapper
{
    internal static BuildingModelInfo ToFolderModel(this UploadSummary self)
    {
        if (self == null)
            return null;
        return new BuildingModelInfo
        {
            Name = self.Name,
            BuildingModelId = self.GetBytesSent(),
            FolderId = self.GetBytesTotal(),
            Metadata = self.GetItems()?.ConvertAll<MetadataEntry>(MetadataValueMapper.ToMetadataValue),
            ModelFile = self.GetIsComplete()
        };
    }
}
