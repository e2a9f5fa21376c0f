/// <summary>
/// Holds upload settings: a project ID, three boolean flags, and the drawing and model file
/// extensions allowed.
/// </summary>
internal sealed class UploadOptions2 : ListingBase
{
    public long ProjectID { get; set; }
    public bool HasBoxPage { get; set; }
    public bool UploadAllHiddden { get; set; }
    public bool BoxUploadRequired { get; set; }
    public string[] AllowedDrawingExtension { get; set; }
    public string[] AllowedModelExtension { get; set; }
}
