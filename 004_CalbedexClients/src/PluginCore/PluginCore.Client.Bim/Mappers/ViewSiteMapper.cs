/*
 * Maps view sites between the internal ViewSite model and the CadPluginsClient and CADClient
 * generated types. Two MapToInternal overloads read from either source, while MapToBimEntry writes
 * to CADClient and MapToCommitFlow writes to CadPluginsClient. Scalar fields are copied as they
 * are. The Applications list is rebuilt element by element through ApplicationTypeMapper, using
 * the conversion for the target side. A null site maps to null.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ViewSiteMapper
    {
        public static ViewSite MapToInternal(this GeneratedClients.CadPluginsClient.ViewSite viewSite)
        {
            if (viewSite == null)
            {
                return null;
            }

            return new ViewSite
            {
                Id = viewSite.ID,
                Name = viewSite.Name,
                Applications = viewSite.Applications?.ConvertAll(ApplicationTypeMapper.MapToInternal),
                AdminSiteRightsId = viewSite.AdminSiteRightsID,
                ProxyUrl = viewSite.ProxyUrl
            };
        }


        public static ViewSite MapToInternal(this GeneratedClients.CADClient.ViewSite viewSite)
        {
            if (viewSite == null)
            {
                return null;
            }

            return new ViewSite
            {
                Id = viewSite.ID,
                Name = viewSite.Name,
                Applications = viewSite.Applications?.ConvertAll(ApplicationTypeMapper.MapToInternal),
                AdminSiteRightsId = viewSite.AdminSiteRightsID,
                ProxyUrl = viewSite.ProxyUrl
            };
        }

        public static GeneratedClients.CADClient.ViewSite MapToBimEntry(this ViewSite viewSite)
        {
            if (viewSite == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.ViewSite
            {
                ID = viewSite.Id,
                Name = viewSite.Name,
                Applications = viewSite.Applications?.ConvertAll(ApplicationTypeMapper.MapToBimEntry),
                AdminSiteRightsID = viewSite.AdminSiteRightsId,
                ProxyUrl = viewSite.ProxyUrl
            };
        }

        public static GeneratedClients.CadPluginsClient.ViewSite MapToCommitFlow(this ViewSite viewSite)
        {
            if (viewSite == null)
            {
                return null;
            }

            return new GeneratedClients.CadPluginsClient.ViewSite
            {
                ID = viewSite.Id,
                Name = viewSite.Name,
                Applications = viewSite.Applications?.ConvertAll(ApplicationTypeMapper.MapToCommitFlow),
                AdminSiteRightsID = viewSite.AdminSiteRightsId,
                ProxyUrl = viewSite.ProxyUrl
            };
        }
    }
}
