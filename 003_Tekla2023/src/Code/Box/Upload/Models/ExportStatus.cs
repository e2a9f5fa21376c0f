/*
 * Internal export states; None to REFILL_OPTIONS take 0 to 6 implicitly, and SUCCESS is fixed at
 * 10.
 */
namespace PluginCore.Upload.RPC.Models
{
    enum ExportStatus
    {
        None,
        FAILED,
        PROCESSING,
        EXPORTING,
        SERVER_REJECTED_AUTHENTICATION,
        CONNECTION_ERROR,
        REFILL_OPTIONS,
        SUCCESS = 10
    }
}
