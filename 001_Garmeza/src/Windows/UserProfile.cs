/*
 * Holds one user's profile as mutable properties, each backed by a private field with no checks.
 * Any value is stored as given, including null for Name, PhotoURL, Modules or LastUsedByUser.
 */
using System.Collections.Generic;

internal sealed class UserProfile
{
    private long id;
    private string name;
    private string photoUrl;
    private bool isStared;
    private bool isBlocked;
    private bool isMfaRequired;
    private long siteRightId;
    /// <summary>
    /// Null means no last-use time is held.
    /// </summary>
    private System.DateTime? lastUsedByUser;
    /// <summary>
    /// No initializer is present, so Modules stays null until it is set.
    /// </summary>
    private List<UserModule> modules;
    private bool boxFolderRequired;
    private long siteId;
    private bool hasBoxFolders;
    private bool canSetBoxFolders;

    public long Id
    {
        get => id;
        set => id = value;
    }

    public string Name
    {
        get => name;
        set => name = value;
    }

    public string PhotoURL
    {
        get => photoUrl;
        set => photoUrl = value;
    }

    public bool IsStared
    {
        get => isStared;
        set => isStared = value;
    }

    public bool IsBlocked
    {
        get => isBlocked;
        set => isBlocked = value;
    }

    public bool IsMFARequired
    {
        get => isMfaRequired;
        set => isMfaRequired = value;
    }

    public long SiteRightID
    {
        get => siteRightId;
        set => siteRightId = value;
    }

    public System.DateTime? LastUsedByUser
    {
        get => lastUsedByUser;
        set => lastUsedByUser = value;
    }

    public List<UserModule> Modules
    {
        get => modules;
        set => modules = value;
    }

    public bool BoxFolderRequired
    {
        get => boxFolderRequired;
        set => boxFolderRequired = value;
    }

    public long SiteID
    {
        get => siteId;
        set => siteId = value;
    }

    /// <summary>
    /// HasBoxFolders and CanSetBoxFolders use separate fields, so setting one leaves the other
    /// unchanged, and callers moving to CanSetBoxFolders must set it themselves.
    /// </summary>
    [System.Obsolete("Use CanSetBoxFolders instead")]
    public bool HasBoxFolders
    {
        get => hasBoxFolders;
        set => hasBoxFolders = value;
    }

    public bool CanSetBoxFolders
    {
        get => canSetBoxFolders;
        set => canSetBoxFolders = value;
    }
}
