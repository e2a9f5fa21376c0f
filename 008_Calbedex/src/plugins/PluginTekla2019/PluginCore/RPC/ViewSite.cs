/*
 * Carries a site's ID, name, admin rights ID, list of application types and proxy URL as settable
 * properties over private fields. ProxyUrl is the only member that carries a DataMember attribute,
 * and it marks the value as not required.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class ViewSite
    {
        /// <summary>
        /// The ID property exposes this field, and the Applications property exposes _ApplTypes.
        /// </summary>
        int SiteID;
        string _Name;
        List<ViewSiteApplicationTypeEnum> _ApplTypes;
        int _AdminSiteRightsID;
        public int AdminSiteRightsID
        {
            get
            {
                return _AdminSiteRightsID;
            }

            set
            {
                _AdminSiteRightsID = value;
            }
        }

        /// <summary>
        /// The list is null until it is assigned; the setter stores the given list object, not a
        /// copy.
        /// </summary>
        public List<ViewSiteApplicationTypeEnum> Applications
        {
            get
            {
                return _ApplTypes;
            }

            set
            {
                _ApplTypes = value;
            }
        }

        public int ID
        {
            get
            {
                return SiteID;
            }

            set
            {
                SiteID = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }

        string _ProxyUrl;

        [DataMember(IsRequired = false)]
        public string ProxyUrl
        {
            get
            {
                return _ProxyUrl;
            }

            set
            {
                _ProxyUrl = value;
            }
        }
    }
}
