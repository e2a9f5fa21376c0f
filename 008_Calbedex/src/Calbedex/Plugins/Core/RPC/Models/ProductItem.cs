namespace Calbedex.Plugins.Core.RPC
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes one product entry: its ProductTypeEnum type, name and ids, several account flags,
    /// the last use date and a link. Only SoldUnitId, IsInvitation and IsOwnerPortalUser carry
    /// DataMember with IsRequired set to false.
    /// </summary>
    public class ProductItem
    {
        public ProductTypeEnum Type;
        public string Name;
        public string ItemId;
        [DataMember(IsRequired = false)] public string SoldUnitId;
        public bool IsFavorite;
        public string PhotoUrl;
        public EntityId SiteUserId;
        public bool Blocked;
        public bool HasFreeBim;
        public bool UserIsFreeBimAdmin;
        public bool MFARequired;
        [DataMember(IsRequired = false)] public bool IsInvitation;
        [DataMember(IsRequired = false)] public bool IsOwnerPortalUser;
        public System.DateTime LastUseDate;
        public string Link;
    }
}
