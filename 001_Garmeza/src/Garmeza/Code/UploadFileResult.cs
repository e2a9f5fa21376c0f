/// <summary>
/// Holds the file GUID and any warning, error or server error.
/// </summary>
internal sealed class UploadFileResult
{
    public string FileGuid { get; set; }

    public string Warning { get; set; }

    public string Error { get; set; }

    public string ServerError { get; set; }
}
