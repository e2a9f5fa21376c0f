/*
 * Holds the identifiers, file name and property values that describe one uploaded file. Each
 * public property only reads or writes its own backing field, and nothing is checked or validated.
 * The Properties list is stored as the same reference it is given, and it stays null until it is
 * set.
 */
using System.Collections.Generic;

internal sealed class UploadFileInfo
{
    private long BuildingModelIDValue;
    private long FileBaseIDValue;
    private long FolderIDValue;
    private long UploadLogIDValue;
    private string FilenameValue;
    private List<ParameterValue> PropertiesValue;

    public long BuildingModelID
    {
        get { return this.BuildingModelIDValue; }
        set { this.BuildingModelIDValue = value; }
    }

    public long BuildingModelBaseID
    {
        // BuildingModelBaseID is backed by FileBaseIDValue, not by a field of its own name.
        get { return this.FileBaseIDValue; }
        set { this.FileBaseIDValue = value; }
    }

    public long FolderID
    {
        get { return this.FolderIDValue; }
        set { this.FolderIDValue = value; }
    }

    public long UploadLogID
    {
        get { return this.UploadLogIDValue; }
        set { this.UploadLogIDValue = value; }
    }

    public string Filename
    {
        get { return this.FilenameValue; }
        set { this.FilenameValue = value; }
    }

    public List<ParameterValue> Properties
    {
        get { return this.PropertiesValue; }
        set { this.PropertiesValue = value; }
    }
}
