/*
 * Describes one product the user can reach: its type, name and ids, photo, link, the user's site
 * id, access flags and the date it was last used.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class ProductItem
    {
        public ProductTypeEnum Type;
        public string Name;
        public string ItemId;
        /// <summary>
        /// SoldUnitId, IsInvitation and IsOwnerPortalUser are marked IsRequired false, so a payload
        /// without them still reads and leaves their defaults.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string SoldUnitId;
        public bool IsFavorite;
        public string PhotoUrl;
        public Shared.Types.EntityId SiteUserId;
        public bool Blocked;
        public bool HasFreeBim;
        public bool UserIsFreeBimAdmin;
        public bool MFARequired;
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool IsInvitation;
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool IsOwnerPortalUser;
        public DateTime LastUseDate;
        public string Link;
    }
}
