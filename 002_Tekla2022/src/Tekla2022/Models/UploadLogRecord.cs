internal sealed class UploadLogRecord : EntityBase
{
    public long UploadLogID { get; set; }
}
