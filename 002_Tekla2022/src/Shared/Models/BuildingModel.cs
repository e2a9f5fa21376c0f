using System.Diagnostics.CodeAnalysis;
using PluginCore.Upload.Internal.RPC;

namespace PluginCore.Shared.Models;

[SuppressMessage("Microsoft.Design", "CA1065")]
public class BuildingModel
{
	/// <summary>Gets or sets the external ID of the building, which is the ID used by the source application.</summary>
	/// <value>The external ID.</value>
	public string? ExternalID { get; set; }

	public string? FileID { get; set; }

	/// <summary>Gets or sets the building ID.</summary>
	/// <value>The building ID.</value>
	public int BuildingID { get; set; }

	/// <summary>Gets or sets the building base ID.</summary>
	/// <value>The building base ID.</value>
	public int BuildingBaseID { get; set; }

	/// <summary>Gets or sets the building model ID.</summary>
	/// <value>The building model ID.</value>
	public int BuildingModelID { get; set; }

	/// <summary>Gets or sets the name of the building.</summary>
	/// <value>The name.</value>
	public string? Name { get; set; }

	/// <summary>Gets or sets the name of the building model file to load.</summary>
	/// <value>The name of the file.</value>
	public string? FileName { get; set; }
}
