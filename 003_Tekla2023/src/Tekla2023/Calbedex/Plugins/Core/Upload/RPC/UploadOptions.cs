/// <summary>
/// Holds the settings for an upload: the project id, three flags and the allowed drawing and model
/// file extensions. Each property simply reads or writes its backing field.
/// </summary>
internal sealed class UploadOptions : ListingBase
{
    private long projectId;

    private bool hasBoxPage;

    private bool uploadAllHidden;

    private bool boxUploadRequired;

    private string[] allowedDrawingExtension;

    private string[] allowedModelExtension;

    public long ProjectID { get { return projectId; } set { projectId = value; } }

    public bool HasBoxPage { get { return hasBoxPage; } set { hasBoxPage = value; } }

    /// <summary>
    /// The public name is UploadAllHiddden as spelled here, so callers must use that spelling.
    /// </summary>
    public bool UploadAllHiddden { get { return uploadAllHidden; } set { uploadAllHidden = value; } }

    public bool BoxUploadRequired { get { return boxUploadRequired; } set { boxUploadRequired = value; } }

    /// <summary>
    /// The arrays are stored and returned by reference, so changing their elements changes these
    /// options.
    /// </summary>
    public string[] AllowedDrawingExtension { get { return allowedDrawingExtension; } set { allowedDrawingExtension = value; } }

    public string[] AllowedModelExtension { get { return allowedModelExtension; } set { allowedModelExtension = value; } }
}
