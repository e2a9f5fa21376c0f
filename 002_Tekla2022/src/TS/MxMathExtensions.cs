/// <summary>
/// Maps an mm.RollbackResponseEnum to SearchResult: CommitInProgress, RollbackSuccessful and
/// UploadAlreadyCommitted map to the same-named values, and any other value maps to UnknownError.
/// </summary>
internal static class RollbackResponseMapping
{
	public static SearchResult ToRollbackStatus(
		this mm.RollbackResponseEnum response)  {
		mm.RollbackResponseEnum value=response;
		if (value == mm.
			RollbackResponseEnum.CommitInProgress)
		{
			return SearchResult.CommitInProgress;
		}
		if (value != mm.
			RollbackResponseEnum.RollbackSuccessful)
		{
			if (value == mm.
				RollbackResponseEnum.UploadAlreadyCommitted)
			{
				return SearchResult.UploadAlreadyCommitted;
			}
			return SearchResult.UnknownError;
		}
		return SearchResult.RollbackSuccessful;
	}
}
