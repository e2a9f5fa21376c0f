/*
 * Holds a building model id together with lists of error and warning messages. The lists start
 * empty, and their setters let callers replace them outright.
 */
using System.Collections.Generic;

internal sealed class BuildReport
{
    private long buildingModelId;
    private List<string> errors = new List<string>();
    private List<string> warnings = new List<string>();

    public BuildReport()
    {
    }

    public long BuildingModelId
    {
        get { return buildingModelId; }
        set { buildingModelId = value; }
    }

    public List<string> Errors
    {
        get { return errors; }
        set { errors = value; }
    }

    public List<string> Warnings
    {
        get { return warnings; }
        set { warnings = value; }
    }
}
