using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// A model document of the upload (one per open model, DrawingDataProvider.GetPluginDocuments):
/// its project GUID and name, the folder it goes to, its elements and its offset from the model origin (set with SetLocation, read with GetGeometry).
/// ModelUploadData.Create copies these into the data that is uploaded for the document.
/// </summary>
public sealed class FileEntry2
{
    private Vector32 geometry;

    public string Guid { get; set; }

    public string Name { get; set; }

    public string ExternalFolderId { get; set; }

    public List<XElement> Elements { get; set; } = new List<XElement>();

    public Vector32 GetGeometry()
    {
        return geometry;
    }

    public void SetLocation(Vector32 value)
    {
        geometry = value;
    }
}
