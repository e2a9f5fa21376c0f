/*
 * Extension that copies a BuildingApiClient.ViewSite's id, name, admin rights id, proxy URL and
 * application list into a new ProjectSummary.
 */
using System;
using System.Collections.Generic;

internal static class ViewSiteMapper
{
    /// <summary>
    /// Maps a site description to its summary, or null for no site.
    /// </summary>
    public static ProjectSummary ToSiteInfo(this BuildingApiClient.ViewSite site)
    {
        // A null site maps to null rather than to an empty summary.
        if (site == null)
        {
            return null;
        }
        ProjectSummary summary = new ProjectSummary();
        summary.Id = site.ID;
        summary.Name = site.Name;
        List<BuildingApiClient.ApplicationTypeEnum> applications = site.Applications;
        // ConvertAll maps each application through ApplicationTypeMapping.ToAmf, keeping the
        // order; a null list stays null instead of becoming empty.
        summary.Applications = applications != null
            ? applications.ConvertAll(new Converter<BuildingApiClient.ApplicationTypeEnum, SiteApplication>(ApplicationTypeMapping.ToAmf))
            : null;
        summary.AdminSiteRightsId = site.AdminSiteRightsID;
        summary.ProxyUrl = site.ProxyUrl;
        return summary;
    }
}
