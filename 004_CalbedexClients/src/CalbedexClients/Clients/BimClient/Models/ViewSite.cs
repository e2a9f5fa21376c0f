/*
 * Site returned by GetUserSites, with its application types, admin site rights id and proxy URL.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ViewSite
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<ApplicationType> Applications { get; set; }
        public int AdminSiteRightsId { get; set; }
        public string ProxyUrl { get; set; }
    }
}
