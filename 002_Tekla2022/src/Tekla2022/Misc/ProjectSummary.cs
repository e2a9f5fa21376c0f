using System.Collections.Generic;

/// <summary>
/// A Calbedex site as the plug-in lists it (see ViewSiteMapper.ToSiteInfo): its id and name,
/// the Calbedex applications it runs, the site rights id of its administrators and its proxy address.
/// </summary>
public sealed class ProjectSummary
{
    public long Id { get; set; }

    public string Name { get; set; }

    public List<SiteApplication> Applications { get; set; }

    public long AdminSiteRightsId { get; set; }

    public string ProxyUrl { get; set; }
}
