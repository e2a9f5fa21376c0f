/// <summary>
/// Request object carrying a project ID and a message, built on RequestBase typed with
/// UploadLogEntry.
/// </summary>
internal sealed class ProjectNotice : RequestBase<UploadLogEntry>
{
	private long projectId;

	private string message;

	public long ProjectID
	{
		get
		{
			return this.projectId;
		}
		set
		{
			this.projectId = value;
		}
	}

	public string Message
	{
		get
		{
			return this.message;
		}
		set
		{
			this.message = value;
		}
	}
}
