using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC;

public class ViewLocationState
{
    public ViewStateEnum ViewState { get; set; }
    public int? BuildingBaseID { get; set; }
    public string DrawingExternalID { get; set; }
    public int? DrawingID { get; set; }
    public string LevelExternalID { get; set; }
    public DoubleTwo View2 { get; set; }
    public DoubleThree View3 { get; set; }
    public DoubleThree Dir3 { get; set; }
    public DoubleThree Click3 { get; set; }
    public DoubleTwo LatLon { get; set; }
    public double? ZoomLevel { get; set; }
    /// <summary>
    /// List of UniqueIDs for selected elements
    /// </summary>
    public List<string> SelectedElementUniqueIDs { get; set; }
    public List<string> PeelData { get; set; }
    public List<double> ClippingData { get; set; }
    public long? CaptureItemID { get; set; }
    public string FilterDescriptor { get; set; }
    public List<int> WorkPackageFilterIDs { get; set; }
    public DoubleFour MeasurePlane { get; set; }
    public string Measurements { get; set; }
    /// <summary>
    /// Used currently only in Tekla
    /// </summary>
    public string ViewPortExternalID { get; set; }
    /// <summary>
    /// KeyValueShared.Key: visibility group id, KeyValueShared.Value: String.Empty when using new logic, Name when using old logic
    /// </summary>
    public List<KeyValueSharedIntString> pointCloudViewCaptureGroupIDs { get; set; }
    /// <summary>
    /// Currently only used in Revit
    /// </summary>
    public long? ActiveCustomMapProviderID { get; set; }
    /// <summary>
    /// Values: https://docs.mapbox.com/mapbox-gl-js/style-spec/sources/#tile-source-properties. Default is "mapbox"
    /// </summary>
    public int? ActiveMapProviderType { get; set; }
    /// <summary>
    /// User specified array of bools (e.g. [ true, true, false, true ]). Each element represent the boolean state/activity for the corresponding overlay.
    /// </summary>
    public string MapOverlayState { get; set; }
}
