/*
 * Carries the outcome of a validation run: one overall error text plus a BuildReport list
 * initialised empty.
 */
using System.Collections.Generic;

internal sealed class ValidationReport : ListingBase
{
    #region Properties

    public string OverallError { get; set; }

    public List<BuildReport> FileValidationResults { get; set; } = new List<BuildReport>();

    #endregion Properties
}
