using System;
using System.Collections.Generic;


namespace Calbedex.Plugins.Core.RPC
{
	public class BoxCommentLocationModel
	{
		#region Identity

		public string Guid { get; set; }

		#endregion


		#region Snapshot

		/// <summary>
		/// A screenshot of the viewpoint
		/// </summary>
		public PostLocationImage Snapshot { get; set; }

		/// <summary>
		/// A temporary path to the snapshot being created
		/// </summary>
		public string SnapshotCachePath { get; set; }

		#endregion

		#region ViewPointModel

		/// <summary>
		/// A value that will appear in the BCF file indicating the order the thumbnails will
		/// appear in the BCF in clients that support displaying thumbnails.
		/// Must be unique per BCF.
		/// </summary>
		public int? Index { get; set; }

		/// <summary>
		/// The position
		/// </summary>
		public Vector3D ViewPoint { get; set; }

		/// <summary>
		/// the direction
		/// </summary>
		public Vector3D Direction { get; set; }

		/// <summary>
		/// A vector perpendicular to the camera direction that describes what direction camera faces regard the camera axis
		/// </summary>
		public Vector3D UpVector { get; set; }

		[System.Runtime.Serialization.DataMember(IsRequired = false)]
		public double? AspectRatio { get; set; }

		/// <summary>
		/// the field of view in degrees if the camera is perspective
		/// </summary>
		public double FieldOfView { get; set; }

		/// <summary>
		/// For saving the viewToWorldScale to BCF file
		/// </summary>
		public double? ViewToWorldScale { get; set; }

		/// <summary>
		/// Perspective or Orthogonal camera
		/// </summary>
		public CameraProjectionTypeEnum CameraProjectionType { get; set; }

		/// <summary>
		/// List of the clipping planes of the current camera view
		/// </summary>
		public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }

		#endregion

		#region VisibilityAndColoring

		/// <summary>
		/// List of the selected elements in a view
		/// </summary>
		public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }

		/// <summary>
		/// Color model coloring
		/// </summary>
		public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }

		/// <summary>
		/// Temporary peeling elements.
		/// </summary>
		public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }

		/// <summary>
		/// Elements default hidden.
		/// </summary>
		public bool ElementsDefaultHidden { get; set; }

		/// <summary>
		/// Excessive BCF Components Message.
		/// </summary>
		public string ExcessiveBCFComponentsMessage { get; set; }

		/// <summary>
		/// Building id for selection
		/// </summary>
		public int? BuildingID { get; set; }

		/// <summary>
		/// Building base ID for selection
		/// </summary>
		public int? BuildingBaseID { get; set; }

		[System.Runtime.Serialization.DataMember(IsRequired = false)]
		public string BranchName { get; set; }
		#endregion

		/// <summary>
		/// State of the comment location
		/// </summary>
		public ViewLocationState LocationState { get; set; }
	}
}

namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Defines a clipping plane in 3D space for BCFViewPoints.
	/// </summary>
	public class BoxCommentLocationModelClippingPlane
	{
		/// <summary>
		/// Location of the clipping plane in world-coordinates.
		/// </summary>
		public Vector3D Location { get; set; }

		/// <summary>
		/// The vector perpendicular to the surface.
		/// </summary>
		public Vector3D Direction { get; set; }
	}
}
