using Calbedex.Plugins.Core.Client.Bim;
using Calbedex.Plugins.Core.Client.Bim.Interfaces;
using Calbedex.Plugins.Core.Client.Bim.Models;
using Calbedex.Plugins.Core.Client.Shared.Models;

/// <summary>
/// The status request of the export status window (Tekla2020.ExportStatusWindow): asks the CAD service,
/// through the built BIM service client (BimEntryService), how far the service has processed the exported
/// building (the same request as 002 Wizard.PreviewRequest and 010 LevelMappingService.GetBuildingStatus).
/// </summary>
public sealed class ApiCommunication
{
    private readonly IBimService _service;

    public ApiCommunication(string authToken, string serviceUrl, CadProgram program)
    {
        _service = new BimEntryService(authToken, program, serviceUrl);
    }

    public DalixResponse GetDalix2020Data(int buildingId)
    {
        return new DalixResponse(_service.GetBuildingStatus(buildingId));
    }
}

/// <summary>The processing status of an exported building, as ApiCommunication reads it.</summary>
public sealed class DalixResponse
{
    private readonly BuildingStatus _status;

    public DalixResponse(BuildingStatus status)
    {
        _status = status;
    }

    public Wizard.ModelProcessingStatus Status => (Wizard.ModelProcessingStatus)_status.Status;

    /// <summary>The site rights id of the building, which the preview page takes.</summary>
    public int GetNotificationId() => _status.SiteRightsId;

    public string GetErrorMessage() => _status.StatusDetail;
}

/// <summary>The Dalix shard that took the export: the address of its CAD service, which the export status window asks.</summary>
public sealed class DalixShardService
{
    public string ServerAddress { get; set; }
}
