/*
 * Maps a TimeRange into a small building record, taking BuildingBaseId from its end time,
 * BuildingId from its start time, and the name as is.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    /// <summary>
    /// Represents a Building.
    /// </summary>
    internal class PluginWeb_Building
    {
		private LongId _BuildingId;

		private LongId _BuildingBaseId;

		private string _Name;

		private string _IconUrl;

		public LongId BuildingId
		{
			get
			{
				return this._BuildingId;
			}
			set
			{
				this._BuildingId = value;
			}
		}

		public LongId BuildingBaseId
		{
			get
			{
				return this._BuildingBaseId;
			}
			set
			{
				this._BuildingBaseId = value;
			}
		}

		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
			}
		}

		public string IconUrl
		{
			get
			{
				return this._IconUrl;
			}
			set
			{
				this._IconUrl = value;
			}
		}

		/// <summary>
		/// IconUrl appends "?width=12" to the unit string, so "a.png" becomes "a.png?width=12". A
		/// null or empty unit gives an empty IconUrl rather than a bare query.
		/// </summary>
		public static PluginWeb_Building From(TimeRange bimBimBuilding)
		{
			return new PluginWeb_Building
			{
				BuildingBaseId = (LongId)bimBimBuilding.GetEndTime(),
				BuildingId = (LongId)bimBimBuilding.GetStartTime(),
				Name = bimBimBuilding.Name,
				IconUrl = ((!string.IsNullOrEmpty(bimBimBuilding.GetUnit())) ? (bimBimBuilding.GetUnit() + "?width=12") : string.Empty)
			};
		}
	}
}
