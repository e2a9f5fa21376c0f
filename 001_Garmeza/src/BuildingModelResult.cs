using System.Collections.Generic;

internal sealed class BuildingModelResult
{
    private long buildingModelId;
    private List<string> errors = new List<string>();
    private List<string> warnings = new List<string>();

    public BuildingModelResult()
    {
    }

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

    public List<string> Errors
    {
        get
        {
            return this.errors;
        }
        set
        {
            this.errors = value;
        }
    }

    public List<string> Warnings
    {
        get
        {
            return this.warnings;
        }
        set
        {
            this.warnings = value;
        }
    }
}
