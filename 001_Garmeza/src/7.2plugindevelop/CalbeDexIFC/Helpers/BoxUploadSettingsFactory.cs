using System.Linq;

internal static class UploadSettingsMapping
{
    internal static IFlagsHolder ToUploadSettings(this ProjectUploadOptions settings)
    {
        if (settings == null)
        {
            return null;
        }

        return new UploadSettingsModel()
        {
            ProjectID = (LongId)settings.ProjectID,
            AllowedDrawingExtension = settings.AllowedDrawingExtension.ToList(),
            AllowedModelExtension = settings.AllowedModelExtension.ToList(),
            IsReadOnly = settings.BoxUploadRequired,
            IsEnabled = settings.HasBoxPage,
            IsVisible = settings.UploadAllHiddden
        };
    }
}
