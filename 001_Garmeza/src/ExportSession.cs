/// <summary>
/// Wraps an export in a CommentSession whose constructor copies the options' loaded package into
/// one ItemMetadata record: a Dataset built from the storage key, the given dataset id and the
/// schema fields, plus a set of values taken from modelUploadSettings. The record is fixed at
/// construction, but RefreshHeader re-reads the package later so that its current storageKey
/// replaces the dataset's UploadSlotGuid.
/// </summary>
public sealed class ExportSession : CommentSession
{

    private string sessionId;

    private readonly ItemMetadata reportData;

    public ExportSession(WebFileRecord messagesWindow, ExportPackage stateInfo, string initialSessionId, string datasetId) : base(messagesWindow, stateInfo)
    {
        var headers = GetOptions().GetLoadedPackage();

        {
            // Fails before any metadata is built, since every Set call below dereferences
            // modelUploadSettings.
            ArgumentGuards.ThrowIfNull<ModelUploadSettings>(headers.modelUploadSettings, ResourceStrings.LookupString(-337335517), ResourceStrings.LookupString(-337335535));
        }

        SetSessionId(initialSessionId);

        var metadata = new ItemMetadata();
        // FileName comes from the datasetId argument, not from the package.
        var dataset = new Dataset
        {
            UploadSlotGuid = headers.storageKey,
            FileName = datasetId,
            FileExternalId = headers.schemaFileName
        };
        dataset.SetGeometrySelection(headers.pluginDirectory);
        dataset.SetBoundingVolume(headers.schemaFileVersion);
        dataset.SetDbeData(headers.schemaFileContent);
        metadata.Model = dataset;
        metadata.SetConfig(headers.modelUploadSettings.GetContext());
        metadata.SetTitle(headers.modelUploadSettings.Name);
        metadata.SetLabel(headers.modelUploadSettings.GetTitle());
        metadata.SetCategory(headers.modelUploadSettings.Description);
        metadata.SetDescription(headers.modelUploadSettings.Note);
        metadata.SetUnit(headers.modelUploadSettings.Code);
        metadata.SetFormat(headers.modelUploadSettings.GetRemark());
        metadata.SetEnabled(headers.modelUploadSettings.GetEnabled());
        metadata.SetMinValue(headers.modelUploadSettings.PrimaryLevel);
        metadata.SetMaxValue(headers.modelUploadSettings.SecondaryLevel);
        metadata.SetDefaultValue(headers.modelUploadSettings.TertiaryLevel);
        metadata.SetMinimum(headers.modelUploadSettings.GetWeight());
        metadata.SetMaximum(headers.modelUploadSettings.GetRatio());
        reportData = metadata;
    }

    public string GetSessionId() => sessionId;

    public void SetSessionId(string val) => sessionId = val;


    public ItemMetadata ReportData => reportData;

    public void RefreshHeader()
    {
        // Model is a settable property, so it is checked before its UploadSlotGuid is written.
        ArgumentGuards.ThrowIfNull<Dataset>(ReportData.Model, ResourceStrings.LookupString(-337335465), ResourceStrings.LookupString(-337335488));
        ReportData.Model.UploadSlotGuid = GetOptions().GetLoadedPackage().storageKey;
    }

}
