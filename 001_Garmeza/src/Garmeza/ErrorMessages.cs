/// <summary>
/// The error texts that the export workflows log when they can't start (the resource class ErrorMessages of the plug-in).
/// </summary>
internal static class ErrorMessages
{
    public static string ExportModel_Null_Model => "The export can not start: no Tekla model is open.";

    public static string ExportModel_Error_ModelFileName => "The export can not start: the model file name is missing.";
}
