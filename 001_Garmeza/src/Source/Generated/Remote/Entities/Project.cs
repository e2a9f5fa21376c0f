/*
 * Request data holding a project ID, file records and a building base ID.
 */
using System.Collections.Generic;

internal sealed class ProjectInfo3 : RequestBase<ValidationReport>
{
	public long ProjectID { get; set; }

	public List<ModelRecord> Files { get; set; }

	public long BuildingBaseID { get; set; }
}
