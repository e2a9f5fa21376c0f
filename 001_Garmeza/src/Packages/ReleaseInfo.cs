using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class ViewSite
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public List<ViewSiteApplicationTypeEnum> Applications { get; set; }

        public int AdminSiteRightsID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ProxyUrl { get; set; }
    }

    public class WEB_TaskLinkItem
    {
        public int CommentID { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public bool Linked { get; set; }

        public string Description { get; set; }

        public string Status { get; set; }

        public CommentTypeUsageEnum TypeUsage { get; set; }
    }
}
