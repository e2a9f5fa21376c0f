/// <summary>
/// A module that a user may use (UserProfile.Modules); ProcessKindExtensions maps it to the plug-in feature:
/// heg comments, heh upload, hei clash detection, hej model selection, hek model validation.
/// </summary>
public enum tf
{
    heg,
    heh,
    hei,
    hej,
    hek
}
