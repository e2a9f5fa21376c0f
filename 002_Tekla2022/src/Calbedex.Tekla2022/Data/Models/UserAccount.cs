/*
 * Account data with plain auto-properties: identity, photo link, flags for star, block and MFA,
 * site ids, last use time and a list of CAD modules. It has no logic, and two properties cover box
 * folders.
 */
using System;
using System.Collections.Generic;

internal sealed class UserAccount
{
    public long Id { get; set; }
    public string Name { get; set; }
    public string PhotoURL { get; set; }
    public bool IsStared { get; set; }
    public bool IsBlocked { get; set; }
    public bool IsMFARequired { get; set; }
    public long SiteRightID { get; set; }
    public DateTime? LastUsedByUser { get; set; }
    public List<Calbedex.Plugins.Core.Client.Build.Models.PririLor.CadModule> Modules { get; set; }
    public bool BoxFolderRequired { get; set; }
    public long SiteID { get; set; }

    /// <summary>
    /// Marked obsolete, so the compiler warns on every use. The attribute points callers to
    /// CanSetBoxFolders.
    /// </summary>
    [Obsolete("Use CanSetBoxFolders instead")]
    public bool HasBoxFolders { get; set; }

    public bool CanSetBoxFolders { get; set; }
}
