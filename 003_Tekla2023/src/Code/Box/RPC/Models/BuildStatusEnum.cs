/*
 * Building processing states from 0 to 7; InvalidValue is 0, so an unset field reads as invalid.
 */
namespace PluginCore.RPC
{
    public enum BuildingStatusEnum
    {
        InvalidValue = 0,
        Empty = 1,
        ProcessingModels = 2,
        ProcessingPreview = 3,
        AwaitingAcceptance = 4,
        ProcessingFull = 5,
        Failed = 6,
        Ready = 7
    }

}
