namespace Utils
{
    /// <summary>Texts of the plug-in's own resources that the code reads by name.</summary>
    internal static class Strings
    {
        /// <summary>Title of the gross-metrics service requests (AuxFactory.DefaultTitle).</summary>
        public static string GrossMetrics_Title => "Gross metrics";

        /// <summary>Caption of the single confirming button of a message box.</summary>
        public static string OkOnly => "OK";
    }
}
