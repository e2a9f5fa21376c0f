/*
 * Request that carries a project id, a building base id and the model references to upload.
 */
using System.Collections.Generic;

internal sealed class UploadDataRequest : RequestBase<ModelImportInfo>
{
	public long ProjectID { get; set; }

	public long BuildingBaseID { get; set; }

	public List<BuildingModelReference> UploadDataRequestFiles { get; set; }
}
