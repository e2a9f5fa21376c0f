/// <summary>
/// Plain holder of a building model's identifiers, name and drawing flag; the numeric ID may be
/// absent.
/// </summary>
internal sealed class BuildingModelReference
{
	public string ExternalID { get; set; }

	public string Name { get; set; }

	public long? BuildingModelID { get; set; }

	public bool IsDrawing { get; set; }
}
