/*
 * Maps UploadOptions2 to an ImportJob, returned as IVisibilityFlags, copying the project id, both
 * extension lists and three boolean flags.
 */
using System.Linq;

internal static class UploadSettingsMapper
{
    internal static IVisibilityFlags ToUploadSettings(this UploadOptions2 input)
    {
        // A null input gives null rather than an empty job.
        if (input == null) return null;
        ImportJob job = new ImportJob()
        {
            Source = (LongId)input.ProjectID,
            Messages = input.AllowedDrawingExtension.ToList(),
            Warnings = input.AllowedModelExtension.ToList()
        };
        job.SetIsSelected(input.BoxUploadRequired);
        job.SetShowHidden(input.HasBoxPage);
        job.SetIsLocked(input.UploadAllHiddden);
        return job;
    }
}
