/// <summary>
/// A listing record that carries an upload log id.
/// </summary>
internal sealed class UploadLogRecord : ListingBase
{
    public long UploadLogID { get; set; }
}
