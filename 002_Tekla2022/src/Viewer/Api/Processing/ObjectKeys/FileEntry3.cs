/*
 * Holds a folder ID, GUID, modification time and metadata behind get/set pairs. The
 * interface-style accessors return the same four values again, with the folder ID also serving as
 * the project ID.
 */
using System;
using Calbedex.Plugins.Core.Client.Shared.Models;

public sealed class FileEntry3 : IUserProfile, IProjectIdProvider
{
    private long folderId;
    private string guid;
    private DateTime? modified;
    private KeyValueStringString metadata;

    public long GetFolderId()
    {
        return folderId;
    }

    public void SetFolderId(long value)
    {
        folderId = value;
    }

    public string GetGuid()
    {
        return guid;
    }

    public void SetGuid(string value)
    {
        guid = value;
    }

    public DateTime? GetModified()
    {
        return modified;
    }

    public void SetModified(DateTime? value)
    {
        modified = value;
    }

    public KeyValueStringString GetMetadata()
    {
        return metadata;
    }

    public void SetMetadata(KeyValueStringString value)
    {
        metadata = value;
    }

    /// <summary>
    /// The project ID is the folder ID cast explicitly to LongId, so any SetFolderId call also
    /// changes what this returns.
    /// </summary>
    public LongId GetProjectId()
    {
        return (LongId)GetFolderId();
    }

    public string GetFileGuid()
    {
        return GetGuid();
    }

    public DateTime? GetLastUpdated()
    {
        return GetModified();
    }

    /// <summary>
    /// All four interface accessors read through the plain getters, so the same backing fields feed
    /// both views.
    /// </summary>
    public KeyValueStringString GetFileMetadata()
    {
        return GetMetadata();
    }
}
