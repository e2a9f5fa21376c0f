using System.Collections.Generic;

/// <summary>
/// Answer of the service to a check of the bounds of the items of a project (IProjectRepository.GetBounds):
/// an error text (empty when the check passed) and the findings for single items.
/// </summary>
public sealed class BoundsCheckResult
{
	private readonly string message;
	private readonly List<ValidationSummary> summaries;

	public BoundsCheckResult(string message, List<ValidationSummary> summaries)
	{
		this.message = message ?? string.Empty;
		this.summaries = summaries ?? new List<ValidationSummary>();
	}

	public string GetMessage() => this.message;

	public List<ValidationSummary> GetSummaries() => this.summaries;
}
