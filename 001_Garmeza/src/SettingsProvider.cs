#pragma warning disable 1591

/// <summary>
/// Model for Exporter configuration
/// </summary>
public sealed class SettingsProvider : CommentSession
{
    private readonly DisplayOptions2 m_exportConfig;

    /// <summary>
    /// Builds the upload settings of the model from the package's loaded schema file
    /// </summary>
    /// <param name="file">Upload file that supplies the model</param>
    /// <param name="package">Export package passed to the base session</param>
    /// <param name="exportFolder">Name that the model's export goes under (the dataset's file name)</param>
    public SettingsProvider(IfcUploadFile file, ExportPackage package, string exportFolder) : base(file, package)
    {
        AssetItem loaded = GetOptions().GetLoadedPackage();
        DisplayOptions2 configurationModel = new DisplayOptions2();
        DisplayOptions2 configModel = configurationModel;
        Dataset exportConfig = new Dataset
        {
            UploadSlotGuid = loaded.storageKey,
            FileName = exportFolder,
            FileExternalId = loaded.schemaFileName
        };
        exportConfig.SetGeometrySelection(loaded.pluginDirectory);
        exportConfig.SetBoundingVolume(loaded.schemaFileVersion);
        exportConfig.SetDbeData(loaded.schemaFileContent);
        configModel.Target = exportConfig;
        configurationModel.SetLeft(loaded.typeCompositions);
        configurationModel.SetTop(loaded.typeExtensions);
        configurationModel.SetDepth(loaded.typeMain);
        m_exportConfig                                 = configurationModel;
    }

    /// <summary>
    /// The export settings
    /// </summary>
    public DisplayOptions2 Settings => m_exportConfig;

    /// <summary>
    /// Checks that the export dataset is set and assigns the package's upload slot to it
    /// </summary>
    public void ApplyConfiguration()
    {
        ArgumentGuards.ThrowIfNull<Dataset>(Settings.Target, "Configuration", "ExportIFC.FormConfiguration");
        Settings.Target.UploadSlotGuid = GetOptions().GetLoadedPackage().storageKey;
    }
}
