/*
 * Defines the processing states of an item and the support states of a version.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public enum ProcessingStatusEnum
    {
        /// <summary>
        /// Zero is InvalidValue, so a field that was never set reads as invalid rather than as a
        /// real stage.
        /// </summary>
        InvalidValue = 0,
        Empty = 1,
        ProcessingModels = 2,
        ProcessingPreview = 3,
        AwaitingAcceptance = 4,
        ProcessingFull = 5,
        Failed = 6,
        Ready = 7,
    }

    internal enum VersionSupportStatusEnum
    {
        Supported = 0,
        Deprecated = 1,
        Unsupported = 2,
        NoConfig = 3,
    }
}
