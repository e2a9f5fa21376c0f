namespace IFCExportPlugin
{
    /// <summary>
    /// The attributes of the IFC export component: the IFC export window fills them in and
    /// ComponentWriter copies each public int and string field onto the component under the field's name.
    /// Options are 1 (on) or 0 (off); LocationBy is the index of the chosen coordinate system.
    /// </summary>
    public sealed class PluginData
    {
        public string OutputFile;
        public int CreateAll;
        public int Assemblies;
        public int Bolts;
        public int Welds;
        public int SurfaceTreatments;
        public int GridExport;
        public int LocationBy;
        public int ReinforcingBars;
        public int PourObjects;
        public int LayersNameAsPart;
        public int PLprofileToPlate;
        public int ExcludeSnglPrtAsmb;
        public int LocsFromOrganizer;
        public string AdditionalPSets;
    }
}
