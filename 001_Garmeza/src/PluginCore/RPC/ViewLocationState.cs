/*
 * Gathers the values that describe one view's location and display state into a single mutable
 * object. Every property is a plain pass-through to its own private field, so nothing is
 * validated, derived or kept consistent between properties, and callers decide which values belong
 * together. Most scalar values are nullable, so an instance can leave any of them unset. A new
 * instance starts with every field at its type's default.
 */
using Calbedex.Plugins.Core.RPC;
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class ViewLocationState
    {
        /// <summary>
        /// Unlike most values here, the declared type has no nullable marker, so this cannot be
        /// left unset on its own; a new instance holds default(ViewStateEnum) until it is assigned.
        /// </summary>
        public ViewStateEnum ViewState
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

        public int? BuildingBaseID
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

        public string DrawingExternalID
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

        public int? DrawingID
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

        public string LevelExternalID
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

        /// <summary>
        /// The four vector properties starting here are independent. Setting the 2D value does not
        /// clear or update the 3D ones, so an old value stays in place until a caller sets it to
        /// null.
        /// </summary>
        public Vector2D? View2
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

        public Vector3D? View3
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

        public Vector3D? Dir3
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

        public Vector3D? Click3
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

        public Vector2D? LatLon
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

        /// <summary>
        /// The list properties store and return the caller's list reference itself, not a copy.
        /// Adding to or clearing a list taken from a getter therefore changes this object's state,
        /// and one list assigned to two instances is shared by both. A null list stays null.
        /// </summary>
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

        /// <summary>
        /// Holds doubles in one flat list. The class imposes no count or grouping on them, so any
        /// structure is up to the code that reads them.
        /// </summary>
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

        public int? CaptureItemID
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

        public DoubleFour? MeasurePlane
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

        public string ViewPortExternalID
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

        /// <summary>
        /// Named with a lowercase first letter, unlike its neighbours. Anything that looks this
        /// property up by name, such as reflection or a name-based serializer, sees it spelled
        /// exactly this way.
        /// </summary>
        public List<KeyValueSharedIntString> pointCloudViewCaptureGroupIDs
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

        public int? ActiveCustomMapProviderID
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

        /// <summary>
        /// Stored as a plain nullable int rather than an enum, so any integer is accepted. It is
        /// kept apart from ActiveCustomMapProviderID, and setting either property does not change
        /// the other.
        /// </summary>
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

        /// <summary>
        /// Backing fields: each is read and written only by its matching property above, so those
        /// properties are the sole way in and out.
        /// </summary>
        private ViewStateEnum viewState;

        private int? buildingBaseId;

        private string drawingExternalId;

        private int? drawingId;

        private string levelExternalId;

        private Vector2D? view2;

        private Vector3D? view3;

        private Vector3D? dir3;

        private Vector3D? click3;

        private Vector2D? latLon;

        private double? zoomLevel;

        private List<string> selectedElementUniqueIds;

        private List<string> peelData;

        private List<double> clippingData;

        private int? captureItemId;

        private string filterDescriptor;

        private List<int> workPackageFilterIds;

        private DoubleFour? measurePlane;

        private string measurements;

        private string viewPortExternalId;

        private List<KeyValueSharedIntString> pointCloudViewCaptureGroupIds;

        private int? activeCustomMapProviderId;

        private int? activeMapProviderType;
    }

}
