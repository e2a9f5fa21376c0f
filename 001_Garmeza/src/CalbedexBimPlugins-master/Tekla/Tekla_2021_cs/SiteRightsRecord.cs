/*
 * Request payload that carries a single site rights id.
 */
#nullable disable
internal sealed class SiteRightsRecord : RequestBase<ProjectUploadOptions>
{
  private long siteRightsId;

  public long SiteRightsID
  {
    get => this.siteRightsId;
    set => this.siteRightsId = value;
  }
}
