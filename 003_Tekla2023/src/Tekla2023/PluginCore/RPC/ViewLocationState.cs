/*
 * Plain data holder capturing where a view is and how it is shown: view mode, building and drawing
 * references, 2D and 3D positions, zoom, selection, clipping, filters, measurements and map
 * provider settings. Every property except ViewState can hold null, so any other part may be left
 * unset.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class ViewLocationState
    {
        /// <summary>
        /// The only non-nullable property; if never assigned it keeps the enum's zero value.
        /// </summary>
        public ViewStateEnum ViewState { get; set; }

        public int? BuildingBaseID { get; set; }
        public string DrawingExternalID { get; set; }
        public int? DrawingID { get; set; }
        public string LevelExternalID { get; set; }
        public Point2D? View2 { get; set; }
        public ModelInfo? View3 { get; set; }
        public ModelInfo? Dir3 { get; set; }
        public ModelInfo? Click3 { get; set; }
        public Point2D? LatLon { get; set; }
        public double? ZoomLevel { get; set; }
        public List<string> SelectedElementUniqueIDs { get; set; }
        public List<string> PeelData { get; set; }
        public List<double> ClippingData { get; set; }
        public int? CaptureItemID { get; set; }
        public string FilterDescriptor { get; set; }

        public List<int> WorkPackageFilterIDs { get; set; }
        public MeasurePlaneKind? MeasurePlane { get; set; }
        public string Measurements { get; set; }
        public string ViewPortExternalID { get; set; }
        public List<KeyValueSharedIntString> pointCloudViewCaptureGroupIDs { get; set; }

        public int? ActiveCustomMapProviderID { get; set; }
        public int? ActiveMapProviderType { get; set; }
    }
}
