namespace ChangeSummary
{
    /// <summary>Resolves what the package refers to on the CAD service.</summary>
    internal static class NameResolver
    {
        /// <summary>
        /// The id of the building model that the package updates: the wizard's first page keeps the id that the service
        /// gives for the chosen model (ProjectDescription); null when the upload creates the model.
        /// </summary>
        public static string GetExistingModelId(DrawingPackage options)
        {
            return options.ProjectDescription;
        }
    }
}
