namespace Calbedex.Plugins.Core.Client.Bim.Models
{
  /// <summary> Describes options for the <see cref="Interfaces.IBimService.UploadCaptureElement"/> method</summary>
  // If changed copy to DsWebService (CalbedexShared).
  public enum CaptureElementType
  {
    /// <summary> Not valid</summary>
    Invalid = 0,
    /// <summary> A point cloud of a scanning device</summary>
    PointCloud,

    /// <summary> A 360 degree image</summary>
    Image360,
    /// <summary> A 2d image</summary>
    Image2D
  }
}
