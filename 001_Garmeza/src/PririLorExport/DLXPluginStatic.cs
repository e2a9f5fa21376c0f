namespace PririLorExport
{
    /// <summary> The support details that the older export windows put into a support mail (SupportWindow.CreateTicket):
    /// the support address (the one the plug-in's feedback windows write to), the program's version and its maker. </summary>
    internal static class DLXPluginStatic
    {
        public const string PLUGIN_SUPPORT = "feedback@vendor.example";

        public static readonly string PRODUCT_VERSION = typeof(DLXPluginStatic).Assembly.GetName().Version.ToString();

        public const string MANUFACTURER = " Calbedex";
    }
}
