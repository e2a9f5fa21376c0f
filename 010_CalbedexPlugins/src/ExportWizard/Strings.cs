namespace ExportWizard
{
    /// <summary>Texts of the ExportWizard resources that its base point page ExportPanel reads by name.</summary>
    internal static class Strings
    {
        public static string EditGridControl_TitleText => "Base point";

        public static string EditGridControl_BasePointDiffersMessage => "Basic data exported from another base point already exists. Proceeding could change the correlation between the models.\n";

        public static string EditGridControl_BasePointConfirmInTeklaModel1 => "Proceed? Previous base point: ";

        public static string EditGridControl_BasePointConfirmInTeklaModel2 => "";

        public static string EditGridControl_BasePointConfirmNotInTeklaModel => "Proceed? The previous base point is not in the Tekla model.";

        public static string EditGridControl_CoordinatesParenthesisStart => " (";

        public static string EditGridControl_CoordinatesParenthesisEnd => ")";

        public static string DrawingExportControl_Name => "Export";

        public static string DrawingExportControlModel_BasicModelHeader_Text => "Basic model: ";

        public static string EditGridControlModel_Unavailable => "not uploaded yet";

        public static string EditGridControlModel_Updated => "updated ";

        public static string EditGridControlModel_DrawingStructureFetchError => "Failed getting the drawings of the building model";
    }
}
