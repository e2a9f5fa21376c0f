/// <summary>
/// Copies a FileSource's file name, folder ID and GUID into a new FileReference, or returns null
/// for a null source.
/// </summary>
internal static class FileRecordMapper
{
    internal static FileReference ToFileDescriptor(this FileSource sourceInfo)
    {
        if (sourceInfo == null) { return null; }

        return new FileReference
        {
            FileName = sourceInfo.FileName(),
            FolderID = sourceInfo.FolderID(),
            GUID = sourceInfo.GUID()
        };
    }
}
