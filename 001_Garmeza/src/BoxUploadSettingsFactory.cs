/*
 * Builds an EntityBase flags holder from project upload options, copying the project ID, the
 * allowed drawing and model extension lists and three boolean switches.
 */
using System.Linq;

internal static class UploadSettingsMapping
{
    internal static IFlagsHolder ToUploadSettings(this ProjectUploadOptions settings)
    {
        // A null options object maps to null rather than to an empty holder.
        if (settings == null)
        {
            return null;
        }

        return new EntityBase()
        {
            Target = (LongId)settings.ProjectID,
            Errors = settings.AllowedDrawingExtension.ToList(),
            Warnings = settings.AllowedModelExtension.ToList(),
            IsReadOnly = settings.BoxUploadRequired,
            IsEnabled = settings.HasBoxPage,
            IsVisible = settings.UploadAllHiddden
        };
    }
}
