/// <summary>
/// Base of the data records that the service returns for a folder, a project or a request
/// (FolderFileGroup, UploadOptions, ProjectResponse, ...).
/// </summary>
internal abstract class FolderBase
{
}
