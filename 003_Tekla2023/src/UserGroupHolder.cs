using System.Collections.Generic;

internal sealed class UserGroupHolder : FileRequestBase
{
    private List<NamedRecord2> userGroups;

    /// <summary>
    /// Gets or sets the UserGroups.
    /// </summary>
    public List<NamedRecord2> UserGroups
    {
        get => userGroups;
        set => userGroups = value;
    }
}
