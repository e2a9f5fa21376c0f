/*
 * Pairs the profile data files and measurement folders of an upload; both lists are plain mutable
 * references and are null until set.
 */
using System.Collections.Generic;

public sealed class UploadPlan
{
    private List<ProfileData> files;
    private List<Measurement> folders;

    public List<ProfileData> GetFiles()
    {
        return files;
    }

    public void SetFiles(List<ProfileData> value)
    {
        files = value;
    }

    public List<Measurement> GetFolders()
    {
        return folders;
    }

    public void SetFolders(List<Measurement> value)
    {
        folders = value;
    }
}
