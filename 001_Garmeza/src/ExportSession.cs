public sealed class ExportSession : CommentSession
{

    private string sessionId;

    private readonly ItemMetadata reportData;

    public ExportSession(WebFileRecord messagesWindow, ExportPackage stateInfo, string initialSessionId, string datasetId) : base(messagesWindow, stateInfo)
    {
        var headers = GetOptions().GetLoadedPackage();

        {
            ArgumentGuards.ThrowIfNull<ModelUploadSettings>(headers.tez, ResourceStrings.LookupString(-337335517), ResourceStrings.LookupString(-337335535));
        }

        SetSessionId(initialSessionId);

        var metadata = new ItemMetadata();
        var dataset = new Dataset
        {
            UploadSlotGuid = headers.tey,
            FileName = datasetId,
            FileExternalId = headers.ter
        };
        dataset.SetGeometrySelection(headers.tet);
        dataset.SetBoundingVolume(headers.teu);
        dataset.SetDbeData(headers.tes);
        metadata.Model = dataset;
        metadata.SetConfig(headers.tez.GetContext());
        metadata.SetTitle(headers.tez.Name);
        metadata.SetLabel(headers.tez.GetTitle());
        metadata.SetCategory(headers.tez.Description);
        metadata.SetDescription(headers.tez.Note);
        metadata.SetUnit(headers.tez.Code);
        metadata.SetFormat(headers.tez.GetRemark());
        metadata.SetEnabled(headers.tez.GetEnabled());
        metadata.SetMinValue(headers.tez.PrimaryLevel);
        metadata.SetMaxValue(headers.tez.SecondaryLevel);
        metadata.SetDefaultValue(headers.tez.TertiaryLevel);
        metadata.SetMinimum(headers.tez.GetWeight());
        metadata.SetMaximum(headers.tez.GetRatio());
        reportData = metadata;
    }

    public string GetSessionId() => sessionId;

    public void SetSessionId(string val) => sessionId = val;


    public ItemMetadata ReportData => reportData;

    public void RefreshHeader()
    {
        ArgumentGuards.ThrowIfNull<Dataset>(ReportData.Model, ResourceStrings.LookupString(-337335465), ResourceStrings.LookupString(-337335488));
        ReportData.Model.UploadSlotGuid = GetOptions().GetLoadedPackage().tey;
    }

}
