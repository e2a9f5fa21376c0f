/*
 * Captures a view state for a location: building, drawing, level and viewport references, 2D
 * points, the 3D camera position, direction and click point, zoom, selection, peel, clipping and
 * filter data, measurements and map settings. Every member is an auto-property, and none is
 * initialized, so each reference or nullable member is null until it is set and readers must
 * handle unset values.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
	public class ViewLocationState
	{
		public ViewStateModel ViewState { get; set; }

		public int? BuildingBaseId { get; set; }

		public string DrawingExternalId { get; set; }

		public int? DrawingId { get; set; }

		public string LevelExternalId { get; set; }

		public ViewPoint View2 { get; set; }

		public Point3D View3 { get; set; }

		public Point3D Dir3 { get; set; }

		public Point3D Click3 { get; set; }

		public ViewPoint LatLon { get; set; }

		/// <summary>
		/// Nullable, so an unset zoom is distinct from a zoom of 0.
		/// </summary>
		public double? ZoomLevel { get; set; }

		public List<string> SelectedElementUniqueIDs { get; set; }

		public List<string> PeelData { get; set; }

		public List<double> ClippingData { get; set; }

		public EntityId? CaptureItemId { get; set; }

		public string FilterDescriptor { get; set; }

		public List<int> WorkPackageFilterIDs { get; set; }

		public MeasurePlane MeasurePlane { get; set; }

		public string Measurements { get; set; }

		public string ViewPortExternalId { get; set; }

		public List<KeyValueIntString> PointCloudViewCaptureGroupIds { get; set; }

		public EntityId? ActiveCustomMapProviderId { get; set; }

		public int? ActiveMapProviderType { get; set; }

		public string MapOverlayState { get; set; }
	}
}
