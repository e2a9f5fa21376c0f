/*
 * Stores a set of view-related values: a MapViewState, optional building, drawing, level and
 * viewport references, 2D and 3D positions and directions, zoom, element selection, peel and
 * clipping data, filters, measurement data, point-cloud capture groups and map provider settings.
 * Every property is a plain pass-through to its backing field, with no validation, defaults or
 * derived values. Nothing here keeps related members consistent, for example a drawing given both
 * by DrawingId and by DrawingExternalId.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class ViewLocationState
    {
        private MapViewState viewState;
        /// <summary>
        /// Nullable value types such as this one let an unset reference stay null rather than
        /// collapse to 0, so a reader can tell a missing value from an ID of 0.
        /// </summary>
        private int? buildingBaseId;
        private string drawingExternalId;
        private int? drawingId;
        private string levelExternalId;
        /// <summary>
        /// Positions and directions are split by dimension: View2 is a PlanarPoint, while View3,
        /// Dir3 and Click3 are SpatialVector values; the class neither converts between them nor
        /// checks that they agree.
        /// </summary>
        private PlanarPoint view2;
        private SpatialVector view3;
        private SpatialVector dir3;
        private SpatialVector click3;
        /// <summary>
        /// LatLon reuses the PlanarPoint type rather than a dedicated geographic type, and nothing
        /// here fixes which of its coordinates carries which value.
        /// </summary>
        private PlanarPoint latLon;
        /// <summary>
        /// ZoomLevel is null when not given, which differs from a zoom of 0.0; no range is
        /// enforced.
        /// </summary>
        private double? zoomLevel;
        /// <summary>
        /// The five list members (selection IDs, peel data, clipping data, work package filter IDs
        /// and capture groups) hold the caller's own list instances, so later changes to those
        /// lists show through these properties; an unset list is null, not empty.
        /// </summary>
        private List<string> selectedElementUniqueIds;
        private List<string> peelData;
        /// <summary>
        /// ClippingData takes any number of doubles; no count or grouping is checked here.
        /// </summary>
        private List<double> clippingData;
        private RecordId? captureItemId;
        /// <summary>
        /// FilterDescriptor, Measurements and MapOverlayState are kept as opaque strings; this
        /// class neither parses nor validates their contents.
        /// </summary>
        private string filterDescriptor;
        private List<int> workPackageFilterIds;
        /// <summary>
        /// MeasurePlane holds the default MeasurementPlane value until it is assigned.
        /// </summary>
        private MeasurementPlane measurePlane;
        private string measurements;
        private string viewPortExternalId;
        private List<KeyValueIntString> pointCloudViewCaptureGroupIds;
        private RecordId? activeCustomMapProviderId;
        /// <summary>
        /// ActiveMapProviderType is a raw nullable int, not mapped to any enum here, so any integer
        /// can be stored.
        /// </summary>
        private int? activeMapProviderType;
        private string mapOverlayState;
        public MapViewState ViewState
        {
            get
            {
                return viewState;
            }
            set
            {
                viewState = value;
            }
        }
        public int? BuildingBaseId
        {
            get
            {
                return buildingBaseId;
            }
            set
            {
                buildingBaseId = value;
            }
        }
        public string DrawingExternalId
        {
            get
            {
                return drawingExternalId;
            }
            set
            {
                drawingExternalId = value;
            }
        }
        public int? DrawingId
        {
            get
            {
                return drawingId;
            }
            set
            {
                drawingId = value;
            }
        }
        public string LevelExternalId
        {
            get
            {
                return levelExternalId;
            }
            set
            {
                levelExternalId = value;
            }
        }
        public PlanarPoint View2
        {
            get
            {
                return view2;
            }
            set
            {
                view2 = value;
            }
        }
        public SpatialVector View3
        {
            get
            {
                return view3;
            }
            set
            {
                view3 = value;
            }
        }
        public SpatialVector Dir3
        {
            get
            {
                return dir3;
            }
            set
            {
                dir3 = value;
            }
        }
        public SpatialVector Click3
        {
            get
            {
                return click3;
            }
            set
            {
                click3 = value;
            }
        }
        public PlanarPoint LatLon
        {
            get
            {
                return latLon;
            }
            set
            {
                latLon = value;
            }
        }
        public double? ZoomLevel
        {
            get
            {
                return zoomLevel;
            }
            set
            {
                zoomLevel = value;
            }
        }
        public List<string> SelectedElementUniqueIDs
        {
            get
            {
                return selectedElementUniqueIds;
            }
            set
            {
                selectedElementUniqueIds = value;
            }
        }
        public List<string> PeelData
        {
            get
            {
                return peelData;
            }
            set
            {
                peelData = value;
            }
        }
        public List<double> ClippingData
        {
            get
            {
                return clippingData;
            }
            set
            {
                clippingData = value;
            }
        }
        public RecordId? CaptureItemId
        {
            get
            {
                return captureItemId;
            }
            set
            {
                captureItemId = value;
            }
        }
        public string FilterDescriptor
        {
            get
            {
                return filterDescriptor;
            }
            set
            {
                filterDescriptor = value;
            }
        }
        public List<int> WorkPackageFilterIDs
        {
            get
            {
                return workPackageFilterIds;
            }
            set
            {
                workPackageFilterIds = value;
            }
        }
        public MeasurementPlane MeasurePlane
        {
            get
            {
                return measurePlane;
            }
            set
            {
                measurePlane = value;
            }
        }
        public string Measurements
        {
            get
            {
                return measurements;
            }
            set
            {
                measurements = value;
            }
        }
        public string ViewPortExternalId
        {
            get
            {
                return viewPortExternalId;
            }
            set
            {
                viewPortExternalId = value;
            }
        }
        public List<KeyValueIntString> PointCloudViewCaptureGroupIds
        {
            get
            {
                return pointCloudViewCaptureGroupIds;
            }
            set
            {
                pointCloudViewCaptureGroupIds = value;
            }
        }
        public RecordId? ActiveCustomMapProviderId
        {
            get
            {
                return activeCustomMapProviderId;
            }
            set
            {
                activeCustomMapProviderId = value;
            }
        }
        public int? ActiveMapProviderType
        {
            get
            {
                return activeMapProviderType;
            }
            set
            {
                activeMapProviderType = value;
            }
        }
        public string MapOverlayState
        {
            get
            {
                return mapOverlayState;
            }
            set
            {
                mapOverlayState = value;
            }
        }
    }
}
