/// <summary>
/// Wraps a version status fixed at construction and counts it as satisfied only when it is Current
/// or Compatible.
/// </summary>
internal struct Status
{
	private VersionStatus state;

	public Status(VersionStatus state)
	{
		this.state = default(VersionStatus);
		SetState(state);
	}

	public bool IsSatisfied()
	{
		if (GetState() == VersionStatus.Current)
		{
			return true;
		}
		return GetState() == VersionStatus.Compatible;
	}

	public VersionStatus GetState()
	{
		return state;
	}

	private void SetState(VersionStatus value)
	{
		state = value;
	}
}
