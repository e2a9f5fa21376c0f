using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.RPC
{
    public class ViewLocationState
    {
        /// <summary>
        /// Skabelon for viewstate options
        /// </summary>
        public ViewStateEnum ViewState { get; set; }
        /// <summary>
        /// Magic BuildingBaseId, points to an object in database to be loaded per skabelon
        /// </summary>
        public int? BuildingBaseID { get; set; }
        /// <summary>
        /// Drawing System ID / Drawing number
        /// </summary>
        public string DrawingExternalID { get; set; }
        /// <summary>
        /// Drawing ID
        /// </summary>
        public int? DrawingID { get; set; }
        /// <summary>
        /// Level System ID / Level name
        /// </summary>
        public string LevelExternalID { get; set; }
        /// <summary>
        /// 2D point from screen center
        /// </summary>
        public DoubleTwo View2 { get; set; }
        /// <summary>
        /// Screen center position in 3D space
        /// </summary>
        public DoubleThree View3 { get; set; }
        /// <summary>
        /// Direction of DISPLAY
        /// </summary>
        public DoubleThree Dir3 { get; set; }
        /// <summary>
        /// Click position in 3D space
        /// </summary>
        public DoubleThree Click3 { get; set; }
        /// <summary>
        /// Position in latitude/longitude
        /// </summary>
        public DoubleTwo LatLon { get; set; }
        /// <summary>
        /// Additional zoom level from normal if used
        /// </summary>
        public double? ZoomLevel { get; set; }
        /// <summary>
        /// Selected Elements in BIMModel
        /// </summary>
        public List<string> SelectedElementUniqueIDs { get; set; }
        /// <summary>
        /// Peeling/Layers data
        /// </summary>
        public List<string> PeelData { get; set; }
        /// <summary>
        /// Clipping plane data
        /// </summary>
        public List<double> ClippingData { get; set; }
        /// <summary>
        /// The capture item showing now
        /// </summary>
        public Shared.Types.EntityId? CaptureItemID { get; set; }
        /// <summary>
        /// Filter Descriptor from UI Filter
        /// </summary>
        public string FilterDescriptor { get; set; }
        /// <summary>
        /// Work Package Filter IDs from UI Filter
        /// </summary>
        public List<int> WorkPackageFilterIDs { get; set; }
        /// <summary>
        /// The measurement plane
        /// </summary>
        public DoubleFour MeasurePlane { get; set; }
        /// <summary>
        /// List of measurements
        /// </summary>
        public string Measurements { get; set; }
        /// <summary>
        /// The web viewport external ID
        /// </summary>
        public string ViewPortExternalID { get; set; }
        public List<KeyValueSharedIntString> pointCloudViewCaptureGroupIDs { get; set; }
        /// <summary>
        /// Last active map provider base id
        /// </summary>
        public Shared.Types.EntityId? ActiveCustomMapProviderID { get; set; }
        /// <summary>
        /// Last active map provider type
        /// </summary>
        public int? ActiveMapProviderType { get; set; }
        /// <summary>
        /// The map overlay state
        /// </summary>
        public string MapOverlayState { get; set; }
    }
}
