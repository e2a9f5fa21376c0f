/*
 * Outcomes of a rollback request; UnknownError is zero and so the default.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public enum RollbackResponseEnum
    { 
        UnknownError = 0,
        CommitInProgress,
        UploadAlreadyCommitted,
        RollbackSuccessful
    }
}
