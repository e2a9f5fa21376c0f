namespace PririLorExport
{
    /// <summary> Marks the controls of the older export windows that host a web page (ViewerHost). The program's own
    /// page hosts implement IWebViewHost2; nothing calls a host of this kind through the interface. </summary>
    public interface IPluginHost
    {
    }
}
