/*
 * Data holder that describes one file of a project. It has nullable numeric ids for master,
 * folder, building model base and building model. It also has string external ids, name, version
 * and path, plus a list of parameter values as metadata.
 */
using System.Collections.Generic;

internal sealed class ProjectFile
{
    private string externalId;
    /// <summary>
    /// The numeric ids are nullable, so an unset id stays null and is distinct from 0.
    /// </summary>
    private long? masterId;
    private long? folderId;
    private long? buildingModelBaseId;
    private long? buildingModelId;
    private string buildingModelExternalId;
    private string drawingExternalId;
    private string name;
    private string version;
    private string path;
    /// <summary>
    /// May be null. The property hands out this same list, not a copy.
    /// </summary>
    private List<ParameterValue> metadata;

    public string ExternalID
    {
        get => externalId;
        set => externalId = value;
    }

    public long? MasterID
    {
        get => masterId;
        set => masterId = value;
    }

    public long? FolderID
    {
        get => folderId;
        set => folderId = value;
    }

    public long? BuildingModelBaseID
    {
        get => buildingModelBaseId;
        set => buildingModelBaseId = value;
    }

    public long? BuildingModelID
    {
        get => buildingModelId;
        set => buildingModelId = value;
    }

    public string BuildingModelExternalID
    {
        get => buildingModelExternalId;
        set => buildingModelExternalId = value;
    }

    public string DrawingExternalID
    {
        get => drawingExternalId;
        set => drawingExternalId = value;
    }

    public string Name
    {
        get => name;
        set => name = value;
    }

    public string Version
    {
        get => version;
        set => version = value;
    }

    public string Path
    {
        get => path;
        set => path = value;
    }

    public List<ParameterValue> Metadata
    {
        get => metadata;
        set => metadata = value;
    }
}
