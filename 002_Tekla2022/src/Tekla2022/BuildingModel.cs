/// <summary>
/// The building model that an upload created on the Calbedex service (see UploadResultExtensions.ToBuildingModel):
/// the id of the base building model, the id of the uploaded building model and its external id.
/// </summary>
public sealed class BuildingModel
{
    public long HostModelGuid { get; set; }

    public long HostModelId { get; set; }

    public string HostModelExternal { get; set; }
}
