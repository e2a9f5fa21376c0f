/*
 * Collects the parts of a comment's view location in public fields and turns them into a
 * BoxCommentLocationModel in Build. Callers set the fields first, then call Build. The Guid is
 * fixed when the builder is created, so every model built from one builder gets the same location
 * Guid.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments.Models;

internal sealed class BoxCommentLocationBuilder2
{
	public readonly Guid LocationId;

	public PostLocationImage Snapshot;

	public string SnapshotCachePath;

	public ShapeBase Camera;

	public List<BoxCommentLocationModelClippingPlane> ClippingPlanes = new List<BoxCommentLocationModelClippingPlane>();

	public List<BoxCommentLocationModelComponent> SelectedElements = new List<BoxCommentLocationModelComponent>();

	public List<BoxCommentLocationModelColoring> ColorMappings = new List<BoxCommentLocationModelColoring>();

	public List<BoxCommentLocationModelComponent> PeelingElements = new List<BoxCommentLocationModelComponent>();

	public bool ElementsDefaultHidden;

	/// <summary>
	/// Defaults to 0 rather than null, so Build emits an ID of 0 unless a caller sets this to null.
	/// </summary>
	public long? BuildingId = 0L;

	public long? BuildingBaseId = 0L;

	public BoxCommentLocationBuilder2()
	{
		LocationId = Guid.NewGuid();
	}

	public BoxCommentLocationModel Build()
	{
		BoxCommentLocationModel boxCommentLocationModel = new BoxCommentLocationModel();
		boxCommentLocationModel.Guid = LocationId.ToString();
		boxCommentLocationModel.Snapshot = Snapshot;
		boxCommentLocationModel.SnapshotCachePath = SnapshotCachePath;
		boxCommentLocationModel.Index = null;
		// The camera's runtime type picks the projection. OrthographicCamera gives Orthographic
		// with ViewToWorldScale. CircleGeometry gives Perspective, with Radius used as the field
		// of view. Any other type, or null, gives None and leaves scale and field of view unset.
		if (Camera is OrthographicCamera orthographicCamera)
		{
			boxCommentLocationModel.ViewToWorldScale = orthographicCamera.ViewToWorldScale;
			boxCommentLocationModel.CameraProjectionType = Calbedex.Plugins.Core.RPC.CameraProjectionTypeEnum.Orthographic;
			boxCommentLocationModel.AspectRatio = orthographicCamera.Tolerance;
		}
		else if (Camera is CircleGeometry circleGeometry)
		{
			boxCommentLocationModel.FieldOfView = circleGeometry.Radius;
			boxCommentLocationModel.CameraProjectionType = Calbedex.Plugins.Core.RPC.CameraProjectionTypeEnum.Perspective;
			boxCommentLocationModel.AspectRatio = circleGeometry.Tolerance;
		}
		else
		{
			boxCommentLocationModel.CameraProjectionType = Calbedex.Plugins.Core.RPC.CameraProjectionTypeEnum.None;
		}
		// With a null Camera, the view point, direction and up vector all fall back to (0, 0, 0).
		boxCommentLocationModel.ViewPoint = Camera?.GetPointA() ?? new Vector3D(0.0, 0.0, 0.0);
		boxCommentLocationModel.Direction = Camera?.GetPointB() ?? new Vector3D(0.0, 0.0, 0.0);
		boxCommentLocationModel.UpVector = Camera?.GetPointC() ?? new Vector3D(0.0, 0.0, 0.0);
		boxCommentLocationModel.ClippingPlanes = ClippingPlanes;
		boxCommentLocationModel.SelectedElements = SelectedElements;
		boxCommentLocationModel.ColorMappings = ColorMappings;
		boxCommentLocationModel.PeelingElements = PeelingElements;
		boxCommentLocationModel.ElementsDefaultHidden = ElementsDefaultHidden;
		// A null BuildingId yields a null BuildingID; otherwise the value is converted to LongId.
		// BuildingBaseId follows the same rule.
		boxCommentLocationModel.BuildingID = BuildingId.HasValue ? (LongId)BuildingId.GetValueOrDefault() : null;
		boxCommentLocationModel.BuildingBaseID = BuildingBaseId.HasValue ? (LongId)BuildingBaseId.GetValueOrDefault() : null;
		return boxCommentLocationModel;
	}
}
