/*
 * Captures a viewer's location and display state as a flat bag of properties. These cover a view
 * mode, building, drawing, level and viewport identifiers, 2D and 3D positions, zoom, selection,
 * clipping, filters, measurements and map provider settings. Each property is a plain accessor
 * over a private field, with no validation, defaults or links between fields, so keeping them
 * consistent is left to whoever fills the object. Nullable numeric fields let null stand for not
 * set instead of zero, while reference-typed fields start null.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class ViewLocationState
    {
        /// <summary>
        /// Not nullable, so an unset state reads as the enum's default value rather than null.
        /// </summary>
        private ViewStateEnum viewState;
        /// <summary>
        /// Numeric ids are nullable, letting null mean absent and keeping 0 as an ordinary value.
        /// </summary>
        private int? buildingBaseId;
        private string drawingExternalId;
        private int? drawingId;
        private string levelExternalId;
        /// <summary>
        /// The DoubleTwo, DoubleThree and DoubleFour fields are stored as assigned; nothing here
        /// relates the 2D, 3D, direction or click values to each other.
        /// </summary>
        private DoubleTwo view2;
        private DoubleThree view3;
        private DoubleThree dir3;
        private DoubleThree click3;
        private DoubleTwo latLon;
        /// <summary>
        /// Nullable, so a missing zoom stays null instead of reading as 0.
        /// </summary>
        private double? zoomLevel;
        /// <summary>
        /// All list fields start null and are held by reference, so readers check for null, and a
        /// list mutated after assignment changes this state too.
        /// </summary>
        private List<string> selectedElementUniqueIds;
        private List<string> peelData;
        /// <summary>
        /// A flat list of doubles with no length or grouping enforced here.
        /// </summary>
        private List<double> clippingData;
        /// <summary>
        /// Nullable like the other EntityId fields, so null marks no capture item.
        /// </summary>
        private EntityId? captureItemId;
        private string filterDescriptor;
        /// <summary>
        /// Integer ids, unlike the string-based selected element ids above.
        /// </summary>
        private List<int> workPackageFilterIds;
        private DoubleFour measurePlane;
        /// <summary>
        /// Measurements, the filter descriptor and the map overlay state are opaque strings to this
        /// class; it neither parses nor checks them.
        /// </summary>
        private string measurements;
        private string viewPortExternalId;
        /// <summary>
        /// Its property below is named in lower camel case, unlike its neighbours, which changes
        /// the member name a property-based serializer emits.
        /// </summary>
        private List<KeyValueSharedIntString> pointCloudViewCaptureGroupIdList;
        private EntityId? activeCustomMapProviderId;
        /// <summary>
        /// Stored as a plain nullable int, not an enum, so any integer is accepted.
        /// </summary>
        private int? activeMapProviderType;
        private string mapOverlayState;

        /// <summary>
        /// The ViewState
        /// </summary>
        public ViewStateEnum ViewState
        {
            get { return this.viewState; }
            set { this.viewState = value; }
        }

        /// <summary>
        /// The BuildingBaseID
        /// </summary>
        public int? BuildingBaseID
        {
            get { return this.buildingBaseId; }
            set { this.buildingBaseId = value; }
        }

        /// <summary>
        /// The DrawingExternalID
        /// </summary>
        public string DrawingExternalID
        {
            get { return this.drawingExternalId; }
            set { this.drawingExternalId = value; }
        }

        /// <summary>
        /// The DrawingID
        /// </summary>
        public int? DrawingID
        {
            get { return this.drawingId; }
            set { this.drawingId = value; }
        }

        /// <summary>
        /// The LevelExternalID
        /// </summary>
        public string LevelExternalID
        {
            get { return this.levelExternalId; }
            set { this.levelExternalId = value; }
        }

        /// <summary>
        /// The View2
        /// </summary>
        public DoubleTwo View2
        {
            get { return this.view2; }
            set { this.view2 = value; }
        }

        /// <summary>
        /// The View3
        /// </summary>
        public DoubleThree View3
        {
            get { return this.view3; }
            set { this.view3 = value; }
        }

        /// <summary>
        /// The Dir3
        /// </summary>
        public DoubleThree Dir3
        {
            get { return this.dir3; }
            set { this.dir3 = value; }
        }

        /// <summary>
        /// The Click3
        /// </summary>
        public DoubleThree Click3
        {
            get { return this.click3; }
            set { this.click3 = value; }
        }

        /// <summary>
        /// The LatLon
        /// </summary>
        public DoubleTwo LatLon
        {
            get { return this.latLon; }
            set { this.latLon = value; }
        }

        /// <summary>
        /// The ZoomLevel
        /// </summary>
        public double? ZoomLevel
        {
            get { return this.zoomLevel; }
            set { this.zoomLevel = value; }
        }

        /// <summary>
        /// The SelectedElementUniqueIDs
        /// </summary>
        public List<string> SelectedElementUniqueIDs
        {
            get { return this.selectedElementUniqueIds; }
            set { this.selectedElementUniqueIds = value; }
        }

        /// <summary>
        /// The PeelData
        /// </summary>
        public List<string> PeelData
        {
            get { return this.peelData; }
            set { this.peelData = value; }
        }

        /// <summary>
        /// The ClippingData
        /// </summary>
        public List<double> ClippingData
        {
            get { return this.clippingData; }
            set { this.clippingData = value; }
        }

        /// <summary>
        /// The CaptureItemID
        /// </summary>
        public EntityId? CaptureItemID
        {
            get { return this.captureItemId; }
            set { this.captureItemId = value; }
        }

        /// <summary>
        /// The FilterDescriptor
        /// </summary>
        public string FilterDescriptor
        {
            get { return this.filterDescriptor; }
            set { this.filterDescriptor = value; }
        }

        /// <summary>
        /// The WorkPackageFilterIDs
        /// </summary>
        public List<int> WorkPackageFilterIDs
        {
            get { return this.workPackageFilterIds; }
            set { this.workPackageFilterIds = value; }
        }

        /// <summary>
        /// The MeasurePlane
        /// </summary>
        public DoubleFour MeasurePlane
        {
            get { return this.measurePlane; }
            set { this.measurePlane = value; }
        }

        /// <summary>
        /// The Measurements
        /// </summary>
        public string Measurements
        {
            get { return this.measurements; }
            set { this.measurements = value; }
        }

        /// <summary>
        /// The ViewPortExternalID
        /// </summary>
        public string ViewPortExternalID
        {
            get { return this.viewPortExternalId; }
            set { this.viewPortExternalId = value; }
        }

        /// <summary>
        /// The pointCloudViewCaptureGroupIDs
        /// </summary>
        public List<KeyValueSharedIntString> pointCloudViewCaptureGroupIDs
        {
            // Returns the list itself, so edits to the result modify this state.
            get { return this.pointCloudViewCaptureGroupIdList; }
            set { this.pointCloudViewCaptureGroupIdList = value; }
        }

        /// <summary>
        /// The ActiveCustomMapProviderID
        /// </summary>
        public EntityId? ActiveCustomMapProviderID
        {
            get { return this.activeCustomMapProviderId; }
            set { this.activeCustomMapProviderId = value; }
        }

        /// <summary>
        /// The ActiveMapProviderType
        /// </summary>
        public int? ActiveMapProviderType
        {
            get { return this.activeMapProviderType; }
            set { this.activeMapProviderType = value; }
        }

        /// <summary>
        /// The MapOverlayState
        /// </summary>
        public string MapOverlayState
        {
            // Last of the properties; like the rest it returns exactly what was last set, or null.
            get { return this.mapOverlayState; }
            set { this.mapOverlayState = value; }
        }
    }
}
