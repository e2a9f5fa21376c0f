/*
 * Stores one view location as settable auto-properties with no logic: the view state, building and
 * drawing ids, level, 2D and 3D positions, direction and click point, selection, clipping,
 * filters, measurements and map overlay settings.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class ViewLocationState
	{
		public ViewStateEnum ViewState
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a missing building base stays null rather than becoming zero.
		/// </summary>
		public int? BuildingBaseID
		{
			get;
			set;
		}

		public string DrawingExternalID
		{
			get;
			set;
		}

		public int? DrawingID
		{
			get;
			set;
		}

		public string LevelExternalID
		{
			get;
			set;
		}

		public DoubleTwo View2
		{
			get;
			set;
		}

		public DoubleThree View3
		{
			get;
			set;
		}

		public DoubleThree Dir3
		{
			get;
			set;
		}

		public DoubleThree Click3
		{
			get;
			set;
		}

		public DoubleTwo LatLon
		{
			get;
			set;
		}

		public double? ZoomLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Like the other list and string members, this stays null until it is assigned.
		/// </summary>
		public List<string> SelectedElementUniqueIDs
		{
			get;
			set;
		}

		public List<string> PeelData
		{
			get;
			set;
		}

		public List<double> ClippingData
		{
			get;
			set;
		}

		public EntityId? CaptureItemID
		{
			get;
			set;
		}

		public string FilterDescriptor
		{
			get;
			set;
		}

		public List<int> WorkPackageFilterIDs
		{
			get;
			set;
		}

		public DoubleFour MeasurePlane
		{
			get;
			set;
		}

		public string Measurements
		{
			get;
			set;
		}

		public string ViewPortExternalID
		{
			get;
			set;
		}

		public List<KeyValueSharedIntString> pointCloudViewCaptureGroupIDs
		{
			get;
			set;
		}

		public EntityId? ActiveCustomMapProviderID
		{
			get;
			set;
		}

		public int? ActiveMapProviderType
		{
			get;
			set;
		}

		public string MapOverlayState
		{
			get;
			set;
		}
	}
}
