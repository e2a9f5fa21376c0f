using System;

internal sealed class FileRecord3
{
    private string fileId;

    private string filename;

    private string checkSum;

    private long disciplineId;

    private string disciplineName;

    private DateTime lastUpdatedDate;

    public string FileId
    {
        get
        {
            return this.fileId;
        }
        set
        {
            this.fileId = value;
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

    public string CheckSum
    {
        get
        {
            return this.checkSum;
        }
        set
        {
            this.checkSum = value;
        }
    }

    public long DisciplineId
    {
        get
        {
            return this.disciplineId;
        }
        set
        {
            this.disciplineId = value;
        }
    }

    public string DisciplineName
    {
        get
        {
            return this.disciplineName;
        }
        set
        {
            this.disciplineName = value;
        }
    }

    public DateTime LastUpdatedDate
    {
        get
        {
            return this.lastUpdatedDate;
        }
        set
        {
            this.lastUpdatedDate = value;
        }
    }
}
