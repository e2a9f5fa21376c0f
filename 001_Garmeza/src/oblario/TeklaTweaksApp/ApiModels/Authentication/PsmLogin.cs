/*
 * Turns a SelectionCriteria into the FmUploadData upload payload. It copies the criteria's three
 * ids, maps each item to a room-level mapping, and converts its ItemState into the BIM flags
 * record through BimConverter. Both mappers return null for null input, so a null criteria gives
 * no payload and a null Source leaves BIMData null. ProjectUploadOptions is a separate holder for
 * upload settings: the project id, page and upload flags, and the allowed drawing and model
 * extensions.
 */
using System.Collections.Generic;
using System.Linq;

internal static class UploadDataMapper
{
    public static FmApiClient.FmUploadData ToFmUploadData(this SelectionCriteria pe)
    {
        if (pe == null)
            return null;
        var data = new FmApiClient.FmUploadData()
        {
            BuildingModelIds = pe.Ids,
            BuildingBaseId = pe.FirstId,
            BaseBuildingModelId = pe.SecondId,
            RoomLevelMappings = (pe.Items != null ? pe.Items.Select(item => item.ToRoomLevelMapping()).ToList() : null) ?? new List<FmApiClient.RoomLevelMapping>(),
            BIMData = BimConverter.Convert(pe.Source)
        };
        return data;
    }
}

internal static class BimConverter
{
    public static FmApiClient.Commit3dFM Convert(ItemState state)
    {
        if (state == null)
            return null;
        // Each boolean comes from one ItemState query: IsEnabled goes to Surroundings, IsVisible
        // to Gridlines and IsLocked to Rooms.
        return new FmApiClient.Commit3dFM()
        {
            ModelId = state.ItemCode,
            BuildingId = state.LinkCode,
            Surroundings = state.IsEnabled(),
            Gridlines = state.IsVisible(),
            Rooms = state.IsLocked()
        };
    }
}

internal sealed class ProjectUploadOptions : ListingBase
{
    private long projectId;
    private bool hasBoxPage;
    private bool uploadAllHidden;
    private bool boxUploadRequired;
    private string[] allowedDrawingExtension;
    private string[] allowedModelExtension;

    public long ProjectID
    {
        get => projectId;
        set => projectId = value;
    }

    public bool HasBoxPage
    {
        get => hasBoxPage;
        set => hasBoxPage = value;
    }

    public bool UploadAllHiddden
    {
        get => uploadAllHidden;
        set => uploadAllHidden = value;
    }

    public bool BoxUploadRequired
    {
        get => boxUploadRequired;
        set => boxUploadRequired = value;
    }

    public string[] AllowedDrawingExtension
    {
        get => allowedDrawingExtension;
        set => allowedDrawingExtension = value;
    }

    public string[] AllowedModelExtension
    {
        get => allowedModelExtension;
        set => allowedModelExtension = value;
    }

}
