using System;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
	public class ProductItem
	{
		public ProductTypeEnum Type;

		public string Name;

		public string ItemId;

		[DataMember(IsRequired = false)]
		public string SoldUnitId;

		public bool IsFavorite;

		public string PhotoUrl;

		public EntityId SiteUserId;

		public bool Blocked;

		public bool HasFreeBim;

		public bool UserIsFreeBimAdmin;

		public bool MFARequired;

		/// <summary>
		/// True if the ProductItem is an invitation to a Calbedex Build account. 
		/// If True, LastUserDate contains the date, where the invitation was sent to the user.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool IsInvitation;

		[DataMember(IsRequired = false)]
		public bool IsOwnerPortalUser;

		public DateTime LastUseDate;

		public string Link;
	}
}
