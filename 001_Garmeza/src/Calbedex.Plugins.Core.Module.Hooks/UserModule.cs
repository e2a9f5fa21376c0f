/// <summary>
/// A module that a user may use (UserProfile.Modules); ProcessKindExtensions maps it to the plug-in feature:
/// comments, upload, clash detection, model selection, model validation.
/// </summary>
public enum UserModule
{
    Comments,
    Upload,
    ClashDetection,
    ModelSelection,
    ModelValidation
}
