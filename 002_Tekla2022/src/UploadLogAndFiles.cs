/*
 * Describes one uploaded file by its name, its metadata entries and the IDs that link it to a
 * building model, a base model, a folder and an upload log entry.
 */
using System.Collections.Generic;

internal sealed class UploadFileRecord
{
    public long BuildingModelID { get; set; }
    public long BuildingModelBaseID { get; set; }

    public long FolderID { get; set; }


    public long UploadLogID { get; set; }
    public string Filename { get; set; }

    public List<MetadataEntry> Properties { get; set; }
}
