using System;
using System.Collections.Generic;

internal sealed class ModelMetadata
{
    private string _externalId;
    private Nullable<long> _masterId;
    private Nullable<long> _folderId;
    private Nullable<long> _buildingModelBaseId;
    private Nullable<long> _buildingModelId;
    private string _buildingModelExternalId;
    private string _drawingExternalId;
    private string _name;
    private string _version;
    private string _path;
    private List<MetadataEntry> _metadata;

    /// <summary>
    /// Gets or sets the external id of this model.
    /// </summary>
    public string ExternalID
    {
        get => _externalId;
        set => _externalId = value;
    }

    /// <summary>
    /// Gets or sets the id of the master model of this model.
    /// </summary>
    public Nullable<long> MasterID
    {
        get => _masterId;
        set => _masterId = value;
    }

    /// <summary>
    /// Gets or sets the folder id of this model.
    /// </summary>
    public Nullable<long> FolderID
    {
        get => _folderId;
        set => _folderId = value;
    }
    /// <summary>
    /// Gets or sets the building model base id of this model.
    /// </summary>
    public Nullable<long> BuildingModelBaseID
    {
        get => _buildingModelBaseId;
        set => _buildingModelBaseId = value;
    }
    /// <summary>
    /// Gets or sets the building model id of this model.
    /// </summary>
    public Nullable<long> BuildingModelID
    {
        get => _buildingModelId;
        set => _buildingModelId = value;
    }
    public string BuildingModelExternalID
    {
        get => _buildingModelExternalId;
        set => _buildingModelExternalId = value;
    }
    /// <summary>
    /// Gets or sets the external id of the drawing of this model.
    /// </summary>
    public string DrawingExternalID
    {
        get => _drawingExternalId;
        set => _drawingExternalId = value;
    }
    /// <summary>
    /// Gets or sets the name of this model.
    /// </summary>
    public string Name
    {
        get => _name;
        set => _name = value;
    }
    /// <summary>
    /// Gets or sets the version of this model.
    /// </summary>
    public string Version
    {
        get => _version;
        set => _version = value;
    }
    /// <summary>
    /// Gets or sets the path of this model.
    /// </summary>
    public string Path
    {
        get => _path;
        set => _path = value;
    }
    /// <summary>
    /// Gets or sets the metadata of this model.
    /// </summary>
    public List<MetadataEntry> Metadata
    {
        get => _metadata;
        set => _metadata = value;
    }
}
