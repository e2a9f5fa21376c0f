/*
 * Holds the data for uploading one model file entry. Create copies the entry's guid, name, folder
 * id, element list and geometry, adds the caller's anchor and tolerance, and takes the building
 * model ids from the optional web file. The other members are plain get/set storage with no
 * checks.
 */
using Calbedex.Plugins.Core.Shared.Models;
using System.Collections.Generic;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public sealed class ModelUploadData : Plugin_AbstractData
{
    public ModelUploadData()
    {
    }

    public static ModelUploadData Create(FileEntry2 entry, PluginWeb_File file, double tolerance, Vector32 anchor)
    {
        ModelUploadData data = new ModelUploadData();
        data.Guid = entry.Guid;
        data.Name = entry.Name;
        data.SetExternalFolderId(entry.ExternalFolderId);
        // The entry's list is stored as the same reference, so later changes made through either
        // object show in both.
        data.SetElements(entry.Elements);
        data.Geometry = entry.GetGeometry();
        data.Anchor = anchor;
        data.Tolerance = tolerance;
        // When file is null, the external id becomes empty here and the building model id becomes
        // 0 below, so Create works without a web file.
        data.SetBuildingModelExternalId(file?.BuildingModelExternalId ?? string.Empty);
        data.SetBuildingModelId((long)(file?.BuildingModelId ?? (LongId)0L));
        return data;
    }

    private string _externalFolderId;
    /// <summary>
    /// Starts empty so that GetElements returns a list even before any SetElements call.
    /// </summary>
    private List<XElement> _elements = new List<XElement>();
    public string GetExternalFolderId()
    {
        return _externalFolderId;
    }
    public void SetExternalFolderId(string externalFolderId)
    {
        _externalFolderId = externalFolderId;
    }

    public List<XElement> GetElements()
    {
        return _elements;
    }

    public void SetElements(List<XElement> elements)
    {
        _elements = elements;
    }

    private Vector32 _anchor;
    private double _tolerance;
    public Vector32 Anchor
    {
        get => _anchor;
        set => _anchor = value;
    }

    public double Tolerance
    {
        get => _tolerance;
        set => _tolerance = value;
    }

    private Vector32 _geometry;
    public Vector32 Geometry
    {
        get => _geometry;
        set => _geometry = value;
    }

    private long _buildingModelId;
    public long GetBuildingModelId()
    {
        return _buildingModelId;
    }
    public void SetBuildingModelId(long buildingModelId)
    {
        _buildingModelId = buildingModelId;
    }

    private string _buildingModelExternalId;
    public string GetBuildingModelExternalId()
    {
        return _buildingModelExternalId;
    }
    public void SetBuildingModelExternalId(string buildingModelExternalId)
    {
        _buildingModelExternalId = buildingModelExternalId;
    }
}
