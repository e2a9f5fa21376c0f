/*
 * Data models for the upload: a two-value geographic position serialized with a "coordinates"
 * array, an upload bundle of model files with drawing and model metadata, a node in a linked chain
 * keyed by a point, and a holder for four doubles.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

internal sealed class GeoPosition : TypedModel
{
    private double[] _coordinates;

    /// <summary>
    /// Type is set to a fixed pool string, and the coordinates keep the order x, then y.
    /// </summary>
    public GeoPosition(double x, double y)
    {
        Type = StringPool.GetString(744476409);
        Coordinates = new[] { x, y };
    }

    [JsonProperty("coordinates")]
    public double[] Coordinates
    {
        get { return _coordinates; }
        set { _coordinates = value; }
    }
}

internal sealed class UploadBundle : ListingBase
{
    private bool _statusRequired;
    private List<ModelMetadata> _files;
    /// <summary>
    /// Both metadata lists start empty, while Files stays null until it is assigned.
    /// </summary>
    private List<MetadataRecord> _drawingMetadata = new List<MetadataRecord>();
    private List<MetadataRecord> _modelMetadata = new List<MetadataRecord>();

    public UploadBundle()
    {
    }

    public bool StatusRequired
    {
        get { return _statusRequired; }
        set { _statusRequired = value; }
    }

    public List<MetadataRecord> DrawingMetadata
    {
        get { return _drawingMetadata; }
        set { _drawingMetadata = value; }
    }

    public List<MetadataRecord> ModelMetadata
    {
        get { return _modelMetadata; }
        set { _modelMetadata = value; }
    }

    public List<ModelMetadata> Files
    {
        get { return _files; }
        set { _files = value; }
    }
}

/// <summary>
/// A node of a doubly linked chain; the constructor links forward only and leaves previous null.
/// </summary>
internal sealed class TreeNode4
{
    /// <summary>
    /// The key cannot change after construction, while the links and payload can.
    /// </summary>
    public readonly Point2 key;
    public TreeNode4 previous;
    public TreeNode4 next;
    public NodePayload payload;

    public TreeNode4(Point2 key, NodePayload payload, TreeNode4 next)
    {
        this.key = key;
        this.payload = payload;
        this.previous = null;
        this.next = next;
    }
}

/// <summary>
/// All four values start at 0 until they are set.
/// </summary>
internal sealed class QuadValues
{
    private double _first;
    private double _second;
    private double _third;
    private double _fourth;

    public double GetFirst()
    {
        return _first;
    }

    public void SetFirst(double value)
    {
        _first = value;
    }

    public double GetSecond()
    {
        return _second;
    }

    public void SetSecond(double value)
    {
        _second = value;
    }

    public double GetThird()
    {
        return _third;
    }

    public void SetThird(double value)
    {
        _third = value;
    }

    public double GetFourth()
    {
        return _fourth;
    }

    public void SetFourth(double value)
    {
        _fourth = value;
    }
}
