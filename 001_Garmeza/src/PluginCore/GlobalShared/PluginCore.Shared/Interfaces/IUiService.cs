namespace PluginCore.Shared.Interfaces
{
    /// <summary> The window side of an IHost: AbstractServiceCommand.CloseWindow closes it (optionally asking its parent to refresh) and refreshes it. </summary>
    public interface IUiService
    {
        void CloseWindow(bool refreshParent);

        void RefreshWindow();
    }
}
