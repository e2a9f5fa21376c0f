/*
 * Data record with a payload string behind get and set methods, plus public Title and Summary
 * fields.
 */
using Calbedex.Plugins.Core.Shared.Models;

public sealed class ProjectDataRecord : Plugin_AbstractData
{
    public string GetPayload()
    {
        return this.payload;
    }

    public void SetPayload(string path)
    {
        this.payload = path;
    }

    private string payload;

    public string Title;

    public string Summary;
}
