namespace PluginCore.Shared.Services
{
    /// <summary> How the web page shows a message sent with BaseClientService.SendMessage (the page's notice styles). </summary>
    public enum NotificationType
    {
        Info,
        Success,
        Warning,
        Danger,
        Upgrade,
        Primary
    }
}
