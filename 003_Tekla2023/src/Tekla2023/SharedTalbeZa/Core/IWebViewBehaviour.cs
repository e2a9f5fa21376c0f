/// <summary>
/// Host-side operations that WebViewSharedCommands forwards each of its five calls to.
/// </summary>
internal interface IWebViewBehaviour
{
    string GetAuthToken();
    LongId? GetProjectId();
    void CloseProgram();
    void UpdateDialogHeight(double heightInPixels);
    bool IsLoggedIn();
}
