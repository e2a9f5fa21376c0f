namespace App.ExportWizard
{
    /// <summary>Resolves what the export refers to on the CAD service.</summary>
    internal static class LinkFormatter
    {
        /// <summary>
        /// The id of the building model that the export updates: the wizard's first page keeps the id that the service
        /// gives for the chosen model (ProjectPath); null when the export creates the model.
        /// </summary>
        public static string GetExistingLink(DrawingExportModel options)
        {
            return options.ProjectPath;
        }
    }
}
