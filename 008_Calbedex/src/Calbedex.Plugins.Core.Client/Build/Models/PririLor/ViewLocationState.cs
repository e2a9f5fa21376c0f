/*
 * Plain data holder for a saved view location: the view state, the building, drawing, level and
 * viewport it belongs to, 2D and 3D positions, map position and zoom, selection, peel and clipping
 * data, filters, measurements, point cloud groups and map overlay settings. It has no logic, and
 * every property can be set.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class ViewLocationState
    {
        public ViewStateData ViewState { get; set; }

        /// <summary>
        /// Nullable numeric IDs let a state leave out its building or drawing; the string external
        /// IDs sit beside them.
        /// </summary>
        public int? BuildingBaseId { get; set; }
        public string DrawingExternalId { get; set; }
        public int? DrawingId { get; set; }
        public string LevelExternalId { get; set; }

        /// <summary>
        /// View2 is a 2D coordinate and View3 a 3D point, so a state can carry either kind of view
        /// position.
        /// </summary>
        public Coordinate2D View2 { get; set; }
        public Point3D View3 { get; set; }

        public Point3D Dir3 { get; set; }
        public Point3D Click3 { get; set; }

        public Coordinate2D LatLon { get; set; }
        public double? ZoomLevel { get; set; }

        public List<string> SelectedElementUniqueIDs { get; set; }
        public List<string> PeelData { get; set; }
        public List<double> ClippingData { get; set; }
        public EntityId? CaptureItemId { get; set; }
        public string FilterDescriptor { get; set; }
        public List<int> WorkPackageFilterIDs { get; set; }
        public Plane MeasurePlane { get; set; }
        public string Measurements { get; set; }
        public string ViewPortExternalId { get; set; }

        //Point cloud data.
        public List<KeyValueIntString> PointCloudViewCaptureGroupIds { get; set; }

        //Custom map placement
        public EntityId? ActiveCustomMapProviderId { get; set; }
        public int? ActiveMapProviderType { get; set; }
        public string MapOverlayState { get; set; }
    }
}
