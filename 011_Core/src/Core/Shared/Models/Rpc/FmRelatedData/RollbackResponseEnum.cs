namespace Calbedex.Plugins.Core.RPC
{
    public enum RollbackResponseEnum
    {
		// Anything went wrong at the server and the Rollback was probably not performed at all
		UnknownError = 0,

		// Rollback cannot be performed as a concurrent upload to the same commit is currently undergoing
		CommitInProgress = 1,

		// Rollback will not work as the upload has already been committed and thus it cannot be rolled back
		UploadAlreadyCommitted = 2,

		// Rollback was successful and all things performed during the upload has been reverted
		RollbackSuccessful = 3
	}
}
