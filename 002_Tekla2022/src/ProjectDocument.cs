/*
 * Data contract for a request whose result type is LanguageResult. It carries a project ID, a
 * building base ID, a list of drawing upload records and optional layout options. The IsRequired
 * flags decide which members must be present when the data contract serializer reads it back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

internal sealed class ProjectDocument : RequestBase<LanguageResult>
{
    /// <summary>
    /// Not required, so the data may leave Model out.
    /// </summary>
    [DataMember(IsRequired = false)]
    public LayoutOptions2 Model;

    private long _projectId;
    /// <summary>
    /// IsRequired = true makes deserialization fail if ProjectID is missing from the data.
    /// </summary>
    [DataMember(IsRequired = true)]
    public long ProjectID
    {
        get
        {
            return this._projectId;
        }
        set
        {
            this._projectId = value;
        }
    }

    private List<UploadFileRecord> _drawings;
    /// <summary>
    /// Required means the member must appear in the data, not that the list must be non-empty.
    /// </summary>
    [DataMember(IsRequired = true)]
    public List<UploadFileRecord> Drawings
    {
        get
        {
            return this._drawings;
        }
        set
        {
            this._drawings = value;
        }
    }

    private long _buildingBaseId;
    [DataMember(IsRequired = true)]
    public long BuildingBaseID
    {
        get
        {
            return this._buildingBaseId;
        }
        set
        {
            this._buildingBaseId = value;
        }
    }
}
