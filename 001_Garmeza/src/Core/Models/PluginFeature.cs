/// <summary>
/// Plugin features; Unknown, value 0, is the default.
/// </summary>
public enum PluginFeature {
    Unknown = 0,
    Comments = 1,
    Upload = 2,
    ClashDetection = 3,
    ModelSelection = 4,
    ModelValidation = 5,
    Collab = 6,
}
