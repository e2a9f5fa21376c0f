/*
 * Export outcomes; values 7 to 9 are unused and SUCCESS is 10, so the codes are not contiguous.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models {
    public enum ExportStatus {
        None = 0,
        FAILED = 1,
        PROCESSING = 2,
        EXPORTING = 3,
        SERVER_REJECTED_AUTHENTICATION = 4,
        CONNECTION_ERROR = 5,
        REFILL_OPTIONS = 6,
        SUCCESS = 10,
        CRITICAL_FAILURE = 11,
    }
}
