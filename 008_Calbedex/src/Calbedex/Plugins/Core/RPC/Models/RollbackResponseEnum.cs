/*
 * Rollback outcomes; UnknownError is the zero default and success is 3.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public enum RollbackResponseEnum
    {
        UnknownError = 0,
        CommitInProgress = 1,
        UploadAlreadyCommitted = 2,
        RollbackSuccessful = 3,
    }
}
