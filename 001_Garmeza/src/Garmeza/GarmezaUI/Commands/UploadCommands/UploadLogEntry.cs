/// <summary>
/// Listing record that adds a numeric upload log identifier to ListingBase.
/// </summary>
internal sealed class UploadLogEntry : ListingBase
{
   public long UploadLogID { get; set; }
}
