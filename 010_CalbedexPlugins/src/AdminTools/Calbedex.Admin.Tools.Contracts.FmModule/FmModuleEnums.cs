/*
 * Two enums numbered by declaration order, since no member sets a value.
 */
namespace Calbedex.Admin.Tools.Contracts.FmModule;

public enum ParsingStateEnum
{
    /// <summary>
    /// InvalidValue is 0, so it is the default of an unset field, and reordering members changes
    /// the stored numbers.
    /// </summary>
    InvalidValue,
    Empty,
    ProcessingModels,
    ProcessingPreview,
    AwaitingAcceptance,
    ProcessingFull,
    Failed,
    Ready,
}

internal enum UnityVersionStatus
{
    Supported,
    Deprecated,
    Unsupported,
    NoConfig
}
