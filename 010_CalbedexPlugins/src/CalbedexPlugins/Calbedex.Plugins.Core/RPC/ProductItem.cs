using System;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC;

public class ProductItem
{
    public ProductTypeEnum Type;
    public string Name;
    public string ItemId;
    /// <summary>
    /// This field must be optional for backwards compatibility
    /// </summary>
    [DataMember(IsRequired = false)] public string SoldUnitId;
    public bool IsFavorite;
    public string PhotoUrl;
    public long SiteUserId;
    public bool Blocked;
    public bool HasFreeBim;
    public bool UserIsFreeBimAdmin;
    public bool MFARequired;
    /// <summary>
    /// This field must be optional for backwards compatibility
    /// </summary>
    [DataMember(IsRequired = false)] public bool IsInvitation;
    [DataMember(IsRequired = false)] public bool IsOwnerPortalUser;
    public DateTime LastUseDate;
    public string Link;
}
