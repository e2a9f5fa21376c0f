/*
 * Holds a saved view location for a box comment as a plain mutable object. It stores camera
 * placement and projection values, clipping planes, element lists for selection and peeling,
 * colour mappings, and building and branch identifiers. Each property reads or writes its backing
 * field directly, with no checks, so consumers get exactly what a caller set. The three classes
 * after the model are the element types of its lists. No field has an initializer and there is no
 * constructor, so lists start null and value types start at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
	public class BoxCommentLocationModel
	{
		/// <summary>
		/// aspectRatio and viewToWorldScale are nullable, so "not supplied" stays distinct from 0.
		/// fieldOfView is a plain double and reads 0 until it is set.
		/// </summary>
		private System.Nullable<double> aspectRatio;
		private double fieldOfView;
		private System.Nullable<double> viewToWorldScale;

		private string guid;

		private PostLocationImage snapshot;

		private string snapshotCachePath;

		/// <summary>
		/// Nullable, so an index that was never set reads null rather than 0.
		/// </summary>
		private System.Nullable<int> index;

		private RpcVector viewPoint;

		private RpcVector direction;

		private RpcVector upVector;

		/// <summary>
		/// Until it is assigned, this holds the enum's zero value.
		/// </summary>
		private CameraProjectionTypeEnum cameraProjectionType;

		/// <summary>
		/// All four lists start null, not empty, so readers must check for null before enumerating
		/// them.
		/// </summary>
		private System.Collections.Generic.List<BoxCommentLocationModelClippingPlane> clippingPlanes;

		/// <summary>
		/// Selected and peeling elements share one component type, so both lists take entries of
		/// the same shape.
		/// </summary>
		private System.Collections.Generic.List<BoxCommentLocationModelComponent> selectedElements;

		private System.Collections.Generic.List<BoxCommentLocationModelColoring> colorMappings;

		private System.Collections.Generic.List<BoxCommentLocationModelComponent> peelingElements;

		/// <summary>
		/// Reads false when never set.
		/// </summary>
		private bool elementsDefaultHidden;

		private string excessiveBCFComponentsMessage;

		/// <summary>
		/// Both building IDs are nullable, so a missing ID reads null rather than 0.
		/// </summary>
		private System.Nullable<int> buildingID;

		private System.Nullable<int> buildingBaseID;

		private string branchName;

		private ViewLocationState locationState;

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

		public System.Nullable<int> Index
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

		public RpcVector ViewPoint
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

		public RpcVector Direction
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

		public RpcVector UpVector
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
		/// In this file, only this property, BranchName and the two AuthoringToolID properties
		/// carry DataMember with IsRequired set to false, which marks them as members that may be
		/// absent.
		/// </summary>
		[DataMember(IsRequired = false)]
		public System.Nullable<double> AspectRatio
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

		/// <summary>
		/// Unlike AspectRatio, this has no "missing" state.
		/// </summary>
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

		public System.Nullable<double> ViewToWorldScale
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
		/// The getter returns the stored list itself, so adding entries through it changes this
		/// model. The setter replaces the list without copying it.
		/// </summary>
		public System.Collections.Generic.List<BoxCommentLocationModelClippingPlane> ClippingPlanes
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

		public System.Collections.Generic.List<BoxCommentLocationModelComponent> SelectedElements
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

		public System.Collections.Generic.List<BoxCommentLocationModelColoring> ColorMappings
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

		public System.Collections.Generic.List<BoxCommentLocationModelComponent> PeelingElements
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

		/// <summary>
		/// Setting the property to null clears the ID. No range check is applied.
		/// </summary>
		public System.Nullable<int> BuildingID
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

		public System.Nullable<int> BuildingBaseID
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

		[DataMember(IsRequired = false)]
		public string BranchName
		{
			get
			{
				return this.branchName;
			}
			set
			{
				this.branchName = value;
			}
		}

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
	}

	/// <summary>
	/// A clipping plane given as a location and a direction vector, both stored exactly as passed,
	/// with no normalization or null check.
	/// </summary>
	public class BoxCommentLocationModelClippingPlane
	{
		private RpcVector location;

		private RpcVector direction;

		public RpcVector Location
		{
			get
			{
				return this.location;
			}
			set
			{
				this.location = value;
			}
		}

		public RpcVector Direction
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
	}

	/// <summary>
	/// Pairs element identifiers with a colour that is held as a string and passed through without
	/// parsing.
	/// </summary>
	public class BoxCommentLocationModelColoring
	{
		private string authoringToolID;

		private string ifcGuid;

		private string color;

		[DataMember(IsRequired = false)]
		public string AuthoringToolID
		{
			get
			{
				return this.authoringToolID;
			}
			set
			{
				this.authoringToolID = value;
			}
		}

		public string IfcGuid
		{
			get
			{
				return this.ifcGuid;
			}
			set
			{
				this.ifcGuid = value;
			}
		}

		public string Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}
	}

	/// <summary>
	/// Identifies an element by up to three string IDs. None of them is required or checked here.
	/// </summary>
	public class BoxCommentLocationModelComponent
	{
		private string authoringToolID;

		private string ifcGuid;

		private string uniqueID;

		/// <summary>
		/// AuthoringToolID is the only member of this class marked optional for serialization.
		/// </summary>
		[DataMember(IsRequired = false)]
		public string AuthoringToolID
		{
			get
			{
				return this.authoringToolID;
			}
			set
			{
				this.authoringToolID = value;
			}
		}

		public string IfcGuid
		{
			get
			{
				return this.ifcGuid;
			}
			set
			{
				this.ifcGuid = value;
			}
		}

		public string UniqueID
		{
			get
			{
				return this.uniqueID;
			}
			set
			{
				this.uniqueID = value;
			}
		}
	}
}
