using System.Collections.Generic;

public sealed class BuildingModelSource
{
    private long buildingModelId;

    private long buildingModelBaseId;

    private long folderId;

    private long uploadLogId;

    private string filename;

    private List<ProjectRecord2> properties;

    public long BuildingModelId
    {
        get
        {
            return this.buildingModelId;
        }
        set
        {
            this.buildingModelId = value;
        }
    }

    public long BuildingModelBaseId
    {
        get
        {
            return this.buildingModelBaseId;
        }
        set
        {
            this.buildingModelBaseId = value;
        }
    }

    public long FolderId
    {
        get
        {
            return this.folderId;
        }
        set
        {
            this.folderId = value;
        }
    }

    public long UploadLogId
    {
        get
        {
            return this.uploadLogId;
        }
        set
        {
            this.uploadLogId = value;
        }
    }

    public string Filename
    {
        get
        {
            return this.filename;
        }
        set
        {
            this.filename = value;
        }
    }

    public List<ProjectRecord2> GetProperties()
    {
        return this.properties;
    }

    public void SetProperties(List<ProjectRecord2> value)
    {
        this.properties = value;
    }
}
