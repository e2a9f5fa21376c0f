namespace PluginCore.Shared.Interfaces
{
    /// <summary> What hosts a web page's commands (AbstractServiceCommand): gives access to the window the page is shown in. </summary>
    public interface IHost
    {
        IUiService GetUiService();
    }
}
