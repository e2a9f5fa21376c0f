/// <summary>
/// The state of the plug-in's version as the Calbedex service reports it.
/// </summary>
public enum VersionStatus
{
    Unavailable,
    Current,
    Compatible,
    Supported,
    Deprecated,
    Unsupported
}
