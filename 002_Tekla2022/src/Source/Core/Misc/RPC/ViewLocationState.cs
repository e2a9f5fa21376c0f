using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC;

/// <summary>
/// The state of a 3d/2d model view
/// </summary>
public class ViewLocationState
{
    /// <summary>
    /// (Optional) Determines the type of Location. Only one exists now but more might exist in the future
    /// I.e. Accidents should not be created with this type
    /// VR and AR: They should exist in the same context and if CompContext = CmdContext the plugin don't have to change their state
    /// </summary>
    public ViewStateEnum ViewState { get; set; }

    public int? BuildingBaseID { get; set; }

    /// <inheritdoc cref="DrawingID" />
    public string? DrawingExternalID { get; set; }

    /// <summary>
    /// Only set for if the property AssetType == DrawingType.
    /// </summary>
    public int? DrawingID { get; set; }

    /// <inheritdoc cref="LevelID" />
    public string? LevelExternalID { get; set; }

    /// <seealso cref="View3" />
    public DoubleTwo View2 { get; set; }

    /// <summary>
    /// The translation vector (relative to the projects OriginPoint property) to the camera eye
    /// </summary>
    public DoubleThree View3 { get; set; }

    public DoubleThree Dir3 { get; set; }

    /// <seealso cref="View2" />
    public DoubleThree Click3 { get; set; }

    public DoubleTwo LatLon { get; set; }

    public double? ZoomLevel { get; set; }

    public List<string>? SelectedElementUniqueIDs { get; set; }

    public List<string>? PeelData { get; set; }

    /// <remarks>
    /// Contains (or should contain) exactly 6 values (mm) in the following order:
    /// MinX, MaxX, MinY, MaxY, MinZ, MaxZ
    /// Where values will usually be 0<x<Y and -inf<z<inf
    /// </remarks>
    public List<double>? ClippingData { get; set; }

    public EntityId? CaptureItemID { get; set; }

    /// <remarks>
    /// All filters are saved in the between a _FILTERS_ tag
    /// i.e:
    /// """
    /// _FILTERS_list=2,category=231&tab=list&filter=2_FILTERS_
    /// """
    /// </remarks>
    public string? FilterDescriptor { get; set; }

    /// <seealso cref="FilterDescriptor" />
    public List<int>? WorkPackageFilterIDs { get; set; }

    public DoubleFour MeasurePlane { get; set; }

    /// <summary>
    /// The active measure points as a JSON string
    /// </summary>
    public string? Measurements { get; set; }

    public string? ViewPortExternalID { get; set; }

    /// <remarks>
    /// Each group is in it's own key value pair:
    /// - Key = groupID
    /// - Value = copy number of the group
    /// </remarks>
    public List<KeyValueSharedIntString>? pointCloudViewCaptureGroupIDs { get; set; }

    public EntityId? ActiveCustomMapProviderID { get; set; }
    public int? ActiveMapProviderType { get; set; }

    /// <summary>
    /// V1 format
    /// </summary>
    public string? MapOverlayState { get; set; }
}
