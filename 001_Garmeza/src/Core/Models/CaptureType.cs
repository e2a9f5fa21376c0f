/// <summary>
/// Capture kinds; Unknown is -1, while Invalid is 0, the default.
/// </summary>
public enum CaptureType {
    Unknown = -1,
    Invalid = 0,
    PointCloud = 1,
    Image360 = 2,
    Image2D = 3,
}
