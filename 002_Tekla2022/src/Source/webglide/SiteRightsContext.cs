/// <summary>
/// Extends RequestBase&lt;UploadOptions2&gt; with a numeric site rights ID that starts at zero.
/// </summary>
internal sealed class SiteRightsContext : RequestBase<UploadOptions2>
{
    public long SiteRightsID { get; set; } = 0;
}
