#pragma warning disable 1591

/// <summary>
/// Model for Exporter configuration
/// </summary>
public sealed class SettingsProvider : CommentSession
{
    private readonly DisplayOptions2 m_exportConfig;

    /// <summary>
    /// Builds the export settings from the saved export options
    /// </summary>
    /// <param name="file">Upload file that supplies the model</param>
    /// <param name="package">Export package passed to the base session</param>
    /// <param name="exportFolder">Folder the export is written to</param>
    public SettingsProvider(IfcUploadFile file, ExportPackage package, string exportFolder) : base(file, package)
    {
        DisplayOptions2 configurationModel = new DisplayOptions2();
        DisplayOptions2 configModel = configurationModel;
        Dataset exportConfig = new Dataset
        {
            Model        = null,
            ExportFolder = exportFolder,
            SourceModel  = file.GetModel()
        };
        exportConfig.SetAdditionalAttributesSelectedIndex(GetOptions().GetExportSettingsSaved().AdditionalAttributesSelectedIndex);
        exportConfig.SetPredefinedTypesSelectedIndex(GetOptions().GetExportSettingsSaved().PredefinedTypesSelectedIndex);
        exportConfig.SetSpaceBoundariesSelectedIndex(GetOptions().GetExportSettingsSaved().SpaceBoundariesSelectedIndex);
        configModel.Target = exportConfig;
        configurationModel.SetLeft(GetOptions().GetExportSettingsSaved().DropProxiesSelectedDropp);
        configurationModel.SetTop(GetOptions().GetExportSettingsSaved().SteelAssembliesSelected);
        configurationModel.SetDepth(GetOptions().GetExportSettingsSaved().SteelAssembliesSelected);
        m_exportConfig                                 = configurationModel;
    }

    /// <summary>
    /// The export settings
    /// </summary>
    public DisplayOptions2 Settings => m_exportConfig;

    /// <summary>
    /// Checks that the export dataset is set and assigns the saved model to it
    /// </summary>
    public void ApplyConfiguration()
    {
        ArgumentGuards.ThrowIfNull<Dataset>(Settings.Target, "Configuration", "ExportIFC.FormConfiguration");
        Settings.Target.Model = GetOptions().GetExportSettingsSaved().Model;
    }
}
