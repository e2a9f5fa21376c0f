using System.Collections.Generic;

/// <summary>
/// The service's findings for one building model of a validation (made from a BuildingModelResult by
/// BuildingResultMapping.ToValidationSummary): the model's id, its errors and its warnings.
/// </summary>
public sealed class ValidationSummary
{
    private long buildingModelId;

    private List<string> errors = new List<string>();

    private List<string> warnings = new List<string>();

    /// <summary> The id of the building model that the findings are about. </summary>
    public long GetBuildingModelId() => this.buildingModelId;

    /// <summary> The errors found; an upload with errors fails. </summary>
    public List<string> GetErrors() => this.errors;

    /// <summary> The warnings found. </summary>
    public List<string> GetWarnings() => this.warnings;

    public void SetBuildingModelId(long value)
    {
        this.buildingModelId = value;
    }

    public void SetErrors(List<string> value)
    {
        this.errors = value ?? new List<string>();
    }

    public void SetWarnings(List<string> value)
    {
        this.warnings = value ?? new List<string>();
    }
}
