/*
 * Holds the identifiers and descriptive fields of a drawing package: nullable numeric ids, string
 * external ids, a name, version and path, and a list of metadata values. Every property only
 * stores and returns its field, with no validation or conversion, so null and empty values pass
 * through unchanged. A numeric id left null stays distinct from an id of zero.
 */
using System.Collections.Generic;

internal sealed class DrawingPackageInfo
{
    private string externalId;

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
    /// The setter stores the caller's list reference, so later changes to that list show up here
    /// and are not copied.
    /// </summary>
    private List<MetadataValue> metadata;

    public string ExternalID
    {
        get
        {
            return externalId;
        }
        set
        {
            externalId = value;
        }
    }

    public long? MasterID
    {
        get
        {
            return masterId;
        }
        set
        {
            masterId = value;
        }
    }

    public long? FolderID
    {
        get
        {
            return folderId;
        }
        set
        {
            folderId = value;
        }
    }

    public long? BuildingModelBaseID
    {
        get
        {
            return buildingModelBaseId;
        }
        set
        {
            buildingModelBaseId = value;
        }
    }

    public long? BuildingModelID
    {
        get
        {
            return buildingModelId;
        }
        set
        {
            buildingModelId = value;
        }
    }

    public string BuildingModelExternalID
    {
        get
        {
            return buildingModelExternalId;
        }
        set
        {
            buildingModelExternalId = value;
        }
    }

    public string DrawingExternalID
    {
        get
        {
            return drawingExternalId;
        }
        set
        {
            drawingExternalId = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public string Version
    {
        get
        {
            return version;
        }
        set
        {
            version = value;
        }
    }

    public string Path
    {
        get
        {
            return path;
        }
        set
        {
            path = value;
        }
    }

    public List<MetadataValue> Metadata
    {
        get
        {
            return metadata;
        }
        set
        {
            metadata = value;
        }
    }
}
