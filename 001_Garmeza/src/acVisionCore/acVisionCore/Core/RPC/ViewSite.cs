/*
 * Describes a site by its ID, name, list of application types and admin rights ID. ProxyUrl is
 * marked optional for serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class ViewSite
    {
        public int ID { get; set; }
        public string Name { get; set; }

        public List<ApplicationTypeEnum> Applications { get; set; }

        public int AdminSiteRightsID { get; set; }

        [DataMember(IsRequired = false)]
        public string ProxyUrl { get; set; }
    }
}
