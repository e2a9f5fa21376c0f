using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Comments.Models
{
    /// <summary>
    /// Token for a specific serialized state of a model geometry. Host independent.
    /// </summary>
    public class ViewLocationState
    {
        /// <summary>
        /// ViewState from RIG
        /// </summary>
        public Calbedex.Plugins.Core.RPC.ViewStateEnum ViewState { get; set; }

        /// <summary>
        /// Instance id of the BuildingBase entity
        /// </summary>
        public LongId? BuildingBaseId { get; set; }

        /// <summary>
        /// External id of the BuildingBase entity
        /// </summary>
        public string DrawingExternalId { get; set; } = null;

        /// <summary>
        /// Internal ID of the BuildingBase entity
        /// </summary>
        public LongId? DrawingId { get; set; }

        /// <summary>
        /// Externald ID of the Level entity associated with the BuildingBase
        /// </summary>
        public string LevelExternalId { get; set; } = null;

        /// <summary>
        /// Position of the capture pyramid's apex in RIG space
        /// </summary>
        public Vector2D View2 { get; set; }

        /// <summary>
        /// 3D coordinate of the view port capture pyramid's apex
        /// </summary>
        public Vector3D View3 { get; set; }

        /// <summary>
        /// 3D coordinacte of the view directions gathered when taking a screenshot.
        /// </summary>
        public Vector3D Dir3 { get; set; }

        public Vector3D Click3 { get; set; }

        /// <summary>
        /// WGS84 coordinates from model
        /// </summary>
        public Vector2D LatLon { get; set; }

        public double? ZoomLevel { get; set; } = null;

        public List<string> SelectedElementUniqueIDs { get; set; } = null;

        /// <summary>
        /// A list of things to reset the clipping planes
        /// 1) The pick position on the drawing when the clipping plane was created
        /// 2) a vector of where the camera was in the model ( or none for PDF )
        /// 3) the normal direction of that plane 
        /// 4-5) the area on the plane was cut away ( or none if cadOffSet)
        /// </summary>
        public List<string> PeelData { get; set; } = null;

        /// <summary>
        /// Clipping data to save/view clipping planes
        /// 1) X dimension
        /// 2) Y dimension
        /// 3) Z dimension
        /// </summary>
        public List<double> ClippingData { get; set; } = null;
        /// <summary>
        /// Capture ItemId
        /// </summary>
        public LongId? CaptureItemId { get; set; }

        public string FilterDescriptor { get; set; } = null;

        public List<int> WorkPackageFilterIDs { get; set; } = null;

        public Vector42 MeasurePlane { get; set; }

        public string Measurements { get; set; }

        /// <summary>
        /// The PluginID of the viewport to open
        /// </summary>
        public string ViewPortExternalId { get; set; } = null;

        /// <summary>
        /// For all PointCloudViewContainer entities referenced in the same map a capture is
        /// saved from, add a key-value pair with the Id of the entity as the key and the
        /// (string) CloudGroupId of the container as its value.
        /// To keep with the expected limited size of map data on RIG-side, we use a
        /// pseudo-dictionary here (each KeyValueIntString item can be added to a list while
        /// maintaining the key-value property, whereas a real dictionary object would be
        /// overwritten for each new added item).
        /// Each such point cloud container must have a CloudGroupId set, which by convention
        /// has either of two forms:
        /// 1) '$default', signifying that the container either does not yet have any stored
        ///     views, or that it is the same as the default, so no additional data is given
        ///
        ///     When the corresponding container is created in a Tekla map, the appropriate
        ///     default external view is instantiated, but not saved to, or added to an edit
        ///     session in RIG. Updating any properties of any IColumn element in this
        ///     default view must thus save a copy of the default view and redirect the
        ///     container to the new copy before saving the data back to the cloud.
        /// 2) '$captureGroup:captureId', signifying that the next time the container is opened
        ///     again, the capture object with external ID captureId should be opened as its
        ///     active view. If any change to the (uploaded) capture object's state is made,
        ///     the capture object should be replaced with a copy with a new External ID, and
        ///     the container's CloudGroupId should be updated to point to the new capture.
        /// </summary>
        public List<KeyValueIntString> PointCloudViewCaptureGroupIds { get; set; } = null;

        /// <summary>
        /// The currently active CustomMapProvider active at the time the view location was
        /// captured. To keep with the expected limited size of map data on RIG-side, please
        /// ensure to normalize this data with ids instead of other compound data objects.
        /// </summary>
        public LongId? ActiveCustomMapProviderId { get; set; }

        /// <summary>
        /// The id of the currently active IMapProvider when the view location was captured.
        /// It is up to the concrete provider to know how to interpret this data. For
        /// example, a Tekla IMapProvider for basemap imagery might store the map type id of
        /// the selected base map ("Streets", "Imagery", "OrdnanceSurvey" etc).
        /// </summary>
        public long? ActiveMapProviderType { get; set; }

        /// <summary>
        /// The currently active MapOverlayState when the view location was captured.
        /// This value is being used in Map view only and has the Geo-Coordinate of the
        /// selected georef model moved into the origin to be visible in the Map view.
        /// </summary>
        public string MapOverlayState { get; set; }
    }
}
