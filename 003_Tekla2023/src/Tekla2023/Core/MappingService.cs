namespace App.Wizard
{
    /// <summary>
    /// The mapping service of one export: it is made from the export's drawing name and project number
    /// (see DrawingExport.CreateIdentity) and names the export towards the service.
    /// </summary>
    public sealed class MappingService
    {
        private readonly string drawingName;

        private readonly string projectNumber;

        public MappingService(string drawingName, string projectNumber)
        {
            this.drawingName = drawingName;
            this.projectNumber = projectNumber;
        }

        public string DrawingName => drawingName;

        public string ProjectNumber => projectNumber;
    }
}
