/*
 * Describes a saved 3D view of clash models: eye point, direction, up vector and field of view,
 * clipping planes, selected, colored and peeled elements, model GUIDs and a snapshot.
 */
using System.Collections.Generic;

namespace PluginCore.RPC.Models.ClashModels
{
	public class LocationModel
	{
		public string Guid;

		public LocationImage Snapshot;

		public Vector3D ViewPoint;

		public Vector3D Direction;

		public Vector3D UpVector;

		public double FieldOfView;

		public List<BoxCommentLocationModelClippingPlane> ClippingPlanes;

		public List<BoxCommentLocationModelComponent> SelectedElements;

		public List<BoxCommentLocationModelColoring> ColorMappings;

		public List<BoxCommentLocationModelComponent> PeelingElements;

		public List<string> ModelGuids;

		/// <summary>
		/// Empty is 0, so a new LocationModel reads as Empty until this field is set.
		/// </summary>
		public BCF_LocationType LocationType;

		public bool ElementsDefaultHidden;
	}
	public enum BCF_LocationType
	{
		Empty,
		Orthogonal3D,
		Perspective3D
	}
}
