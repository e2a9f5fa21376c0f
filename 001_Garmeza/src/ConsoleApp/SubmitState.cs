/// <summary>
/// The state that the service reports for submitted uploads: the processing of the uploaded versions,
/// and the outcome of a rollback request (RollbackResponseMapper).
/// </summary>
public enum SubmitState
{
	FAILED,
	FAILED_SOME_VERSIONS,
	SUCCESS_ALL_VERSIONS,
	SUCCESS_HAS_NOT_STARTED,
	pf_22146_unknown_error,
	pf_22147_commit_in_progress,
	pf_22148_already_committed,
	pf_22149_rollback_success
}
