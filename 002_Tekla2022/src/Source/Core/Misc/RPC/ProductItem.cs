/*
 * Data for one product entry: its type from ProductTypeEnum, name and ids, plus flags for
 * favorites, blocking, administration, login and invitations.
 */
using System;
using static System.Net.Mime.MediaTypeNames;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC;

public class ProductItem
{
    public ProductTypeEnum Type;
    public string Name;
    public string ItemId; //buildingId or apartmentId
    /// <summary>
    /// DataMember with IsRequired = false marks this field as optional for serializers that read
    /// the attribute, and the same holds for IsInvitation and IsOwnerPortalUser.
    /// </summary>
    [DataMember(IsRequired = false)]
    public string SoldUnitId;
    public bool IsFavorite;
    public string PhotoUrl;
    public EntityId SiteUserId;
    public bool Blocked;
    public bool HasFreeBim;
    public bool UserIsFreeBimAdmin;
    public bool MFARequired;
    [DataMember(IsRequired = false)]
    public bool IsInvitation;
    [DataMember(IsRequired = false)]
    public bool IsOwnerPortalUser;
    public DateTime LastUseDate;
    public string Link;
}

public enum ProductTypeEnum
{
    /// <summary>
    /// CalbedexBuild is 0, so a ProductItem whose Type is never set reads as CalbedexBuild.
    /// </summary>
    CalbedexBuild = 0,
    CalbedexFM = 1,
    CalbedexApartment = 2,
}
