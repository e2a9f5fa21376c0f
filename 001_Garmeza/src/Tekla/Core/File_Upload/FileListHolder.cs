/*
 * Stores a file property handler list that only subclasses can set; Files returns that same
 * reference, null until SetFiles runs.
 */
using System.Collections.Generic;

public abstract class FileListHolder
{
    private List<FilePropertyHandler> files;

    protected List<FilePropertyHandler> GetFiles()
    {
        return files;
    }

    protected void SetFiles (List<FilePropertyHandler> value)
    {
        files = value;
    }

    public List<FilePropertyHandler> Files ()
    {
        return GetFiles();
    }
}
