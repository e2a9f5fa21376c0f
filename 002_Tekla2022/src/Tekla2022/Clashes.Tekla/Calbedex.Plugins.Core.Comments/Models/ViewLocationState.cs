/*
 * Gathers a viewer's state in one settable record: view state info, building base, drawing and
 * level references, 2D and 3D view, direction and click values, latitude and longitude with zoom,
 * selected elements, peel and clipping data, filters, measurements, point cloud groups and map
 * provider state. No member has an initializer, so lists and strings start as null and nullable
 * IDs and numbers start without a value. Readers must check each one before use.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;
namespace Calbedex.Plugins.Core.Comments.Models
{
    public class ViewLocationState
    {
        public ViewStateInfo ViewState { get; set; }

        public LongId? BuildingBaseId { get; set; }
        public string DrawingExternalId { get; set; }
        public LongId? DrawingId { get; set; }
        public string LevelExternalId { get; set; }
        public Point2D View2 { get; set; }
        public Vector32 View3 { get; set; }
        public Vector32 Dir3 { get; set; }
        public Vector32 Click3 { get; set; }
        public Point2D LatLon { get; set; }
        public double? ZoomLevel { get; set; }
        public List<string> SelectedElementUniqueIDs { get; set; }
        public List<string> PeelData { get; set; }
        public List<double> ClippingData { get; set; }
        public LongId? CaptureItemId { get; set; }
        public string FilterDescriptor { get; set; }
        public List<int> WorkPackageFilterIDs { get; set; }
        public Vector4 MeasurePlane { get; set; }
        public string Measurements { get; set; }
        public string ViewPortExternalId { get; set; }
        public List<KeyValueIntString> PointCloudViewCaptureGroupIds { get; set; }
        public LongId? ActiveCustomMapProviderId { get; set; }
        public long? ActiveMapProviderType { get; set; }
        public string MapOverlayState { get; set; }
    }
}
