/*
 * Adds a replaceable list of import statuses, starting empty, to a listing.
 */
using System.Collections.Generic;

internal sealed class ValidationContainer : ListingBase
{
    private List<ImportStatus> _validationResults = new List<ImportStatus>();

    /// <summary>
    /// The setter accepts any list, null included.
    /// </summary>
    public List<ImportStatus> ValidationResults
    {
        get { return _validationResults; }
        set { _validationResults = value; }
    }
}
