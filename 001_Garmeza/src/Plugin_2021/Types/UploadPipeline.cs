/// <summary>
/// The property handlers of the Tekla upload window (UploadWindowPlugin.CreateLayoutBuilder): the common ones of
/// DefaultPipeline, then the issue (revision) of the Tekla drawings, when the project keeps its files in Box
/// folders the version of each file in Box, and when the project maps levels the handlers of the model's levels
/// (the levels read from the model, ActiveViewProperty, and the levels picked for upload, ModelPropertyHandler).
/// </summary>
public sealed class UploadPipeline : DefaultPipeline
{
    public UploadPipeline(bool hasBoxFolders, bool levelMappingEnabled)
        : base(levelMappingEnabled)
    {
        GetFiles().Add(new PropertiesConfig_Tekla_Issue());
        if (hasBoxFolders)
        {
            GetFiles().Add(new PropertiesConfig_Tekla_BoxVersion());
        }
        if (levelMappingEnabled)
        {
            GetFiles().Add(new ActiveViewProperty());
            GetFiles().Add(new ModelPropertyHandler());
        }
    }
}
