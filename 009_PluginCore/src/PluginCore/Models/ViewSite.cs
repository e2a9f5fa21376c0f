/*
 * Holds the data for one site: its ID, name, application types, admin rights ID and proxy URL. The
 * properties read and write their backing fields directly and do no validation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	public class ViewSite
	{
		private int _id;

		private string _name;

		private List<ViewSiteApplicationTypeEnum> _applications;

		private int _adminSiteRightsId;

		private string _proxyUrl;

		public int ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public List<ViewSiteApplicationTypeEnum> Applications
		{
			get
			{
				return _applications;
			}
			set
			{
				_applications = value;
			}
		}

		public int AdminSiteRightsID
		{
			get
			{
				return _adminSiteRightsId;
			}
			set
			{
				_adminSiteRightsId = value;
			}
		}

		/// <summary>
		/// Explicitly marked as optional for data contract serialization, so a serialized site may
		/// leave out its proxy URL.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string ProxyUrl
		{
			get
			{
				return _proxyUrl;
			}
			set
			{
				_proxyUrl = value;
			}
		}
	}
}
