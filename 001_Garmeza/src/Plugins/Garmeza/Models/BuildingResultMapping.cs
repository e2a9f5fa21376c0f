/// <summary>
/// Methods for transforming <see cref="BuildingModelResult"/>
/// </summary>
internal static class BuildingResultMapping
{
	/// <summary>
	/// A null result maps to null; otherwise the id, errors and warnings are copied into a new
	/// summary.
	/// </summary>
	internal static ValidationSummary ToValidationSummary(this BuildingModelResult result)
	{
		if (result == null)
		{
			return null;
		}

		ValidationSummary summary = new ValidationSummary();
		summary.SetBuildingModelId(result.BuildingModelId);
		summary.SetErrors(result.Errors);
		summary.SetWarnings(result.Warnings);
		return summary;
	}
}
