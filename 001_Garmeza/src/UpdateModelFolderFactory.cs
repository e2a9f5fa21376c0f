/// <summary>
/// Maps a validation report to a result model, copying its overall error and converting each file
/// result to a summary. A null report, or a null file list, yields null.
/// </summary>
internal static class ValidationResultMapping
{
    internal static ValidationResultModel ToValidationResult(this ValidationReport report)
    {
        if (report == null)
        {
            return null;
        }

        return new ValidationResultModel()
        {
            OverallError = report.OverallError,
            FileValidationResults = report.FileValidationResults?.ConvertAll<ValidationSummary>(
                BuildingResultMapping.ToValidationSummary)
        };
    }
}
