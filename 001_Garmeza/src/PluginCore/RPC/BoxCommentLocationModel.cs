/*
 * Holds one view location as a mutable property bag: a camera pose of three Vector3D values,
 * optional projection numbers, a projection type, a snapshot with its cache path, and lists of
 * clipping planes, selected, peeling and color-mapped components built from the small model types
 * in this namespace. Every property reads and writes its own private field with no validation,
 * copying, defaulting or change notification, so whatever a caller assigns, null included, is
 * exactly what later reads return.
 */
using System;
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class BoxCommentLocationModel
    {
        /// <summary>
        /// No field has an initializer: reference-typed fields stay null, numeric fields read 0 and
        /// nullable fields hold no value until a setter runs.
        /// </summary>
        private ViewLocationState locationState;
        private string guid;
        private PostLocationImage snapshot;
        private string snapshotCachePath;
        /// <summary>
        /// Nullable so an unset index (null) can be told apart from a real index of 0.
        /// </summary>
        private int? index;
        private Vector3D viewPoint;
        private Vector3D direction;
        private Vector3D upVector;
        /// <summary>
        /// Aspect ratio and viewToWorldScale are nullable, but fieldOfView is not, so a
        /// never-assigned field of view reads back as 0.0 and cannot be told apart from an explicit
        /// 0.
        /// </summary>
        private double? aspectRatio;
        private double fieldOfView;
        private double? viewToWorldScale;
        /// <summary>
        /// Until assigned this holds the CameraProjectionTypeEnum member whose underlying value is
        /// 0.
        /// </summary>
        private CameraProjectionTypeEnum cameraProjectionType;
        /// <summary>
        /// None of the four lists is created here; each is null until a caller assigns one, so
        /// readers must check for null before iterating.
        /// </summary>
        private List<BoxCommentLocationModelClippingPlane> clippingPlanes;
        private List<BoxCommentLocationModelComponent> selectedElements;
        private List<BoxCommentLocationModelColoring> colorMappings;
        private List<BoxCommentLocationModelComponent> peelingElements;
        /// <summary>
        /// Reads false when never assigned.
        /// </summary>
        private bool elementsDefaultHidden;
        private string excessiveBCFComponentsMessage;
        /// <summary>
        /// Both building identifiers are nullable; null means not set, which is distinct from an ID
        /// of 0.
        /// </summary>
        private int? buildingID;
        private int? buildingBaseID;

        public ViewLocationState LocationState
        {
            get
            {
                return this.locationState;
            }

            set
            {
                this.locationState = value;
            }
        }

        public string Guid
        {
            get
            {
                return this.guid;
            }

            set
            {
                this.guid = value;
            }
        }

        /// <summary>
        /// Snapshot and SnapshotCachePath are set independently; nothing here keeps the path in
        /// step with the image.
        /// </summary>
        public PostLocationImage Snapshot
        {
            get
            {
                return this.snapshot;
            }

            set
            {
                this.snapshot = value;
            }
        }

        public string SnapshotCachePath
        {
            get
            {
                return this.snapshotCachePath;
            }

            set
            {
                this.snapshotCachePath = value;
            }
        }

        public int? Index
        {
            get
            {
                return this.index;
            }

            set
            {
                this.index = value;
            }
        }

        public Vector3D ViewPoint
        {
            get
            {
                return this.viewPoint;
            }

            set
            {
                this.viewPoint = value;
            }
        }

        public Vector3D Direction
        {
            get
            {
                return this.direction;
            }

            set
            {
                this.direction = value;
            }
        }

        public Vector3D UpVector
        {
            get
            {
                return this.upVector;
            }

            set
            {
                this.upVector = value;
            }
        }

        /// <summary>
        /// This is the only member of the class tagged with DataMember(IsRequired = false), which
        /// marks it as optional to serializers that read data-contract attributes.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public double? AspectRatio
        {
            get
            {
                return this.aspectRatio;
            }

            set
            {
                this.aspectRatio = value;
            }
        }

        public double FieldOfView
        {
            get
            {
                return this.fieldOfView;
            }

            set
            {
                this.fieldOfView = value;
            }
        }

        public double? ViewToWorldScale
        {
            get
            {
                return this.viewToWorldScale;
            }

            set
            {
                this.viewToWorldScale = value;
            }
        }

        public CameraProjectionTypeEnum CameraProjectionType
        {
            get
            {
                return this.cameraProjectionType;
            }

            set
            {
                this.cameraProjectionType = value;
            }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so adding or removing planes through the
        /// returned reference changes this model; the other list properties behave the same way.
        /// </summary>
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes
        {
            get
            {
                return this.clippingPlanes;
            }

            set
            {
                this.clippingPlanes = value;
            }
        }

        public List<BoxCommentLocationModelComponent> SelectedElements
        {
            get
            {
                return this.selectedElements;
            }

            set
            {
                this.selectedElements = value;
            }
        }

        public List<BoxCommentLocationModelColoring> ColorMappings
        {
            get
            {
                return this.colorMappings;
            }

            set
            {
                this.colorMappings = value;
            }
        }

        public List<BoxCommentLocationModelComponent> PeelingElements
        {
            get
            {
                return this.peelingElements;
            }

            set
            {
                this.peelingElements = value;
            }
        }

        public bool ElementsDefaultHidden
        {
            get
            {
                return this.elementsDefaultHidden;
            }

            set
            {
                this.elementsDefaultHidden = value;
            }
        }

        public string ExcessiveBCFComponentsMessage
        {
            get
            {
                return this.excessiveBCFComponentsMessage;
            }

            set
            {
                this.excessiveBCFComponentsMessage = value;
            }
        }

        public int? BuildingID
        {
            get
            {
                return this.buildingID;
            }

            set
            {
                this.buildingID = value;
            }
        }

        public int? BuildingBaseID
        {
            get
            {
                return this.buildingBaseID;
            }

            set
            {
                this.buildingBaseID = value;
            }
        }
    }
}
