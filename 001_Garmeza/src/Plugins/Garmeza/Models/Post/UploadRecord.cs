using System.Collections.Generic;

/// <summary>
/// Identifiers, file name and properties of an uploaded building model.
/// </summary>
internal sealed class UploadRecord
{
	public long BuildingModelID { get; set; }

	public long BuildingModelBaseID { get; set; }

	public long FolderID { get; set; }

	public long UploadLogID { get; set; }

	public string Filename { get; set; }

	public List<MetadataValue> Properties { get; set; }
}
