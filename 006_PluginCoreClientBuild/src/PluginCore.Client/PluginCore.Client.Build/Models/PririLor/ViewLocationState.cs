/*
 * Captures the full view state of a location. This covers the view mode, the building base,
 * drawing and level IDs, 2D and 3D view points and direction, a clicked point, latitude and
 * longitude, zoom, selection, peel and clipping data, a capture item, filters, work packages, the
 * measuring plane and measurements, the viewport, point cloud capture groups, and the map provider
 * and overlay state.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.Geometry2D;
using Calbedex.Shared.Geometry3D;
using Calbedex.Shared.RPC;
using System.Collections.Generic;
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class ViewLocationState
    {
        public ViewState ViewState { get; set; }
        public int? BuildingBaseId { get; set; }
        public string DrawingExternalId { get; set; }
        public int? DrawingId { get; set; }
        public string LevelExternalId { get; set; }
        public Double2 View2 { get; set; }
        public Double3 View3 { get; set; }
        public Double3 Dir3 { get; set; }
        public Double3 Click3 { get; set; }
        public Double2 LatLon { get; set; }
        public double? ZoomLevel { get; set; }
        public List<string> SelectedElementUniqueIDs { get; set; }
        public List<string> PeelData { get; set; }
        /// <summary>
        /// ClippingData is a flat list of numbers and PeelData is a list of strings, unlike the
        /// structured lists on BoxCommentLocationModel.
        /// </summary>
        public List<double> ClippingData { get; set; }
        public RPC_ID? CaptureItemId { get; set; }
        public string FilterDescriptor { get; set; }
        public List<int> WorkPackageFilterIDs { get; set; }
        public Double4 MeasurePlane { get; set; }
        public string Measurements { get; set; }
        public string ViewPortExternalId { get; set; }
        public List<KeyValueIntString> PointCloudViewCaptureGroupIds { get; set; }
        public RPC_ID? ActiveCustomMapProviderId { get; set; }
        public int? ActiveMapProviderType { get; set; }
        public string MapOverlayState { get; set; }
    }
}
