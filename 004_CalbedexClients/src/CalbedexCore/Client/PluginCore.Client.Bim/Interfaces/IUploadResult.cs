namespace Calbedex.Plugins.Core.Client.Bim.Interfaces
{
  public interface IUploadResult
  {
    /// <summary> Gets or sets the building model id</summary>
    int BuildingModelId { get; set; }

    /// <summary> Gets or sets the base building model id</summary>
    int BaseBuildingModelId { get; set; }
  }
}
