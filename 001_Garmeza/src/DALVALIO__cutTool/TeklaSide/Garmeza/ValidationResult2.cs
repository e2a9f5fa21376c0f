/// <summary>The outcome of checking the plugin version against the supported versions.</summary>
internal enum ValidationOutcome
{
	Valid,
	Outdated,
	Unsupported,
	Unavailable
}

/// <summary>The result of a version check.</summary>
internal sealed class ValidationResult2
{
	private readonly ValidationOutcome outcome;

	public ValidationResult2(ValidationOutcome outcome)
	{
		this.outcome = outcome;
	}

	public ValidationOutcome GetOutcome()
	{
		return outcome;
	}

	public bool IsValid()
	{
		return outcome == ValidationOutcome.Valid || outcome == ValidationOutcome.Outdated;
	}
}
