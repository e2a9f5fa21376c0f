/*
 * Holds a saved view for a comment as plain settable properties: a view point with direction and
 * up vectors, projection settings, clipping planes, element lists with colorings, and building and
 * branch identifiers. Each property reads and writes its backing field directly, with no
 * validation, copying or change notification, so callers keep the values consistent. Nothing is
 * initialized beyond the language defaults, so the four lists start as null, FieldOfView as 0 and
 * ElementsDefaultHidden as false.
 */
using a;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor;

public class BoxCommentLocationModel
{
	private string guid;

	/// <summary>
	/// Held by reference alongside SnapshotCachePath; neither is derived from the other here, so
	/// setting one does not update the other.
	/// </summary>
	private PostLocationImage snapshot;

	private string snapshotCachePath;

	/// <summary>
	/// Nullable, so an unset index reads as null rather than 0, and callers can tell "no position"
	/// from the first position.
	/// </summary>
	private int? index;

	private SpatialVector viewPoint;

	private SpatialVector direction;

	private SpatialVector upVector;

	/// <summary>
	/// AspectRatio and ViewToWorldScale are nullable, but FieldOfView is a plain double, so an
	/// unset field of view reads as 0 and cannot be told apart from an explicit 0.
	/// </summary>
	private double? aspectRatio;

	private double fieldOfView;

	private double? viewToWorldScale;

	/// <summary>
	/// Starts at the enum's default member until a caller assigns it.
	/// </summary>
	private ProjectionType cameraProjectionType;

	/// <summary>
	/// The list getters below return the stored list itself, not a copy, so a caller that adds to
	/// it changes this model directly.
	/// </summary>
	private List<BoxCommentLocationModelClippingPlane> clippingPlanes;

	/// <summary>
	/// SelectedElements and PeelingElements share the BoxCommentLocationModelComponent type but are
	/// kept as separate lists.
	/// </summary>
	private List<BoxCommentLocationModelComponent> selectedElements;

	private List<BoxCommentLocationModelColoring> colorMappings;

	private List<BoxCommentLocationModelComponent> peelingElements;

	private bool elementsDefaultHidden;

	private string excessiveBcfComponentsMessage;

	/// <summary>
	/// Both building ids are nullable, so null means not set.
	/// </summary>
	private int? buildingId;

	private int? buildingBaseId;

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

	public int? Index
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

	public SpatialVector ViewPoint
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

	public SpatialVector Direction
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

	public SpatialVector UpVector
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

	public double? AspectRatio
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

	public double? ViewToWorldScale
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

	public ProjectionType CameraProjectionType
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

	public string ExcessiveBcfComponentsMessage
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

	public int? BuildingId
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
