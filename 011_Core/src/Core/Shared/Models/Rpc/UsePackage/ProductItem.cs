/*
 * Describes one product entry for a user: its ProductTypeEnum, display data, access flags, a site
 * user id, a link and the last use date. The fields marked DataMember(IsRequired = false) may be
 * left out, and the two such booleans start as false.
 */
using System;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
	public class ProductItem
	{
		public ProductTypeEnum Type;

		public String Name;
		
		public String ItemId;
		
		[DataMember(IsRequired = false)]
		public String SoldUnitId;
		
		public Boolean IsFavorite;
		
		public String PhotoUrl;

		public EntityId SiteUserId;

		public Boolean Blocked;
		
		/// <summary>
		/// i.e. if this product -> package has FreeBIM license.
		/// </summary>
		public Boolean HasFreeBim;

		public Boolean UserIsFreeBimAdmin;

		public Boolean MFARequired;

		[DataMember(IsRequired = false)]
		public Boolean IsInvitation = false;

        [DataMember(IsRequired = false)]
        public Boolean IsOwnerPortalUser = false;

		public DateTime LastUseDate;

		public String Link;
	}
}
