/*
 * Holds one saved view location as plain mutable state: an identifier, an optional snapshot and
 * its cache path, camera placement and projection settings, clipping planes, lists of element
 * references and colorings, and building and branch context. Each property only reads or writes
 * its backing field, with no validation, copying or cross-checks, so the order in which properties
 * are set never matters. Lists are stored by reference, so a caller that changes a list after
 * assigning it changes this model too. Fields that are never set keep language defaults: null for
 * references and Nullable values, 0 for FieldOfView, false for ElementsDefaultHidden.
 */
using Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class BoxCommentLocationModel
    {
        private string guid;

        /// <summary>
        /// Snapshot and SnapshotCachePath are independent fields, and setting one neither updates
        /// nor clears the other, so a model may carry an image, a path, both or neither.
        /// </summary>
        private PostLocationImage snapshot;

        private string snapshotCachePath;

        /// <summary>
        /// Nullable so that an unset index (null) is distinct from an explicit index 0; a new model
        /// reads null here.
        /// </summary>
        private Nullable<int> index;

        /// <summary>
        /// ViewPoint, Direction and UpVector are stored exactly as given; nothing here normalises
        /// them or relates them to each other.
        /// </summary>
        private Vector3D viewPoint;

        private Vector3D direction;

        private Vector3D upVector;

        /// <summary>
        /// Nullable, so null marks an aspect ratio that was never supplied rather than a zero
        /// value.
        /// </summary>
        private Nullable<double> aspectRatio;

        /// <summary>
        /// Unlike AspectRatio and ViewToWorldScale this is not nullable: a model whose field of
        /// view was never set reads 0, which callers cannot tell apart from an explicit 0.
        /// </summary>
        private double fieldOfView;

        private Nullable<double> viewToWorldScale;

        /// <summary>
        /// Holds the enum's zero-valued member until it is assigned.
        /// </summary>
        private CameraProjectionTypeEnum cameraProjectionType;

        /// <summary>
        /// Null until assigned; each entry pairs a point with a direction, and no limit on the
        /// number of planes is enforced.
        /// </summary>
        private List<BoxCommentLocationModelClippingPlane> clippingPlanes;

        /// <summary>
        /// SelectedElements and PeelingElements share the component type, and nothing here stops
        /// the same element from appearing in both lists or twice in one list.
        /// </summary>
        private List<BoxCommentLocationModelComponent> selectedElements;

        private List<BoxCommentLocationModelColoring> colorMappings;

        private List<BoxCommentLocationModelComponent> peelingElements;

        /// <summary>
        /// Defaults to false when never set.
        /// </summary>
        private bool elementsDefaultHidden;

        private string excessiveBcfComponentsMessage;

        /// <summary>
        /// BuildingID and BuildingBaseID are separate nullable ints with no link enforced between
        /// them, so either may be null while the other holds a value.
        /// </summary>
        private Nullable<int> buildingId;

        private Nullable<int> buildingBaseId;

        private string branchName;

        private ViewLocationState locationState;

        public string Guid
        {
            get
            {
                return guid;
            }

            set
            {
                guid = value;
            }
        }

        public PostLocationImage Snapshot
        {
            get
            {
                return snapshot;
            }

            set
            {
                snapshot = value;
            }
        }

        public string SnapshotCachePath
        {
            get
            {
                return snapshotCachePath;
            }

            set
            {
                snapshotCachePath = value;
            }
        }

        public Nullable<int> Index
        {
            get
            {
                return index;
            }

            set
            {
                index = value;
            }
        }

        public Vector3D ViewPoint
        {
            get
            {
                return viewPoint;
            }

            set
            {
                viewPoint = value;
            }
        }

        public Vector3D Direction
        {
            get
            {
                return direction;
            }

            set
            {
                direction = value;
            }
        }

        public Vector3D UpVector
        {
            get
            {
                return upVector;
            }

            set
            {
                upVector = value;
            }
        }

        /// <summary>
        /// DataMember with IsRequired = false marks this member as optional for data-contract
        /// serialization, so a payload without it is not meant to be rejected; the value then stays
        /// null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Nullable<double> AspectRatio
        {
            get
            {
                return aspectRatio;
            }

            set
            {
                aspectRatio = value;
            }
        }

        public double FieldOfView
        {
            get
            {
                return fieldOfView;
            }

            set
            {
                fieldOfView = value;
            }
        }

        public Nullable<double> ViewToWorldScale
        {
            get
            {
                return viewToWorldScale;
            }

            set
            {
                viewToWorldScale = value;
            }
        }

        public CameraProjectionTypeEnum CameraProjectionType
        {
            get
            {
                return cameraProjectionType;
            }

            set
            {
                cameraProjectionType = value;
            }
        }

        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes
        {
            get
            {
                return clippingPlanes;
            }

            set
            {
                clippingPlanes = value;
            }
        }

        public List<BoxCommentLocationModelComponent> SelectedElements
        {
            get
            {
                return selectedElements;
            }

            set
            {
                selectedElements = value;
            }
        }

        public List<BoxCommentLocationModelColoring> ColorMappings
        {
            get
            {
                return colorMappings;
            }

            set
            {
                colorMappings = value;
            }
        }

        public List<BoxCommentLocationModelComponent> PeelingElements
        {
            get
            {
                return peelingElements;
            }

            set
            {
                peelingElements = value;
            }
        }

        public bool ElementsDefaultHidden
        {
            get
            {
                return elementsDefaultHidden;
            }

            set
            {
                elementsDefaultHidden = value;
            }
        }

        public string ExcessiveBCFComponentsMessage
        {
            get
            {
                return excessiveBcfComponentsMessage;
            }

            set
            {
                excessiveBcfComponentsMessage = value;
            }
        }

        public Nullable<int> BuildingID
        {
            get
            {
                return buildingId;
            }

            set
            {
                buildingId = value;
            }
        }

        public Nullable<int> BuildingBaseID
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

        /// <summary>
        /// Declared optional for serialization like AspectRatio, so a payload without a branch name
        /// leaves this null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string BranchName
        {
            get
            {
                return branchName;
            }

            set
            {
                branchName = value;
            }
        }

        public ViewLocationState LocationState
        {
            get
            {
                return locationState;
            }

            set
            {
                locationState = value;
            }
        }
    }
}
