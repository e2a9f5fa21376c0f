/// <summary>
/// The outcome of loading one file of an upload: the file's guid and the error, warning
/// or server error that kept it from loading (see ReportExtensions.ToReport).
/// </summary>
internal sealed class ImportStatus
{
    public string FileGuid { get; set; }

    public string Error { get; set; }

    public string Warning { get; set; }

    public string ServerError { get; set; }
}
