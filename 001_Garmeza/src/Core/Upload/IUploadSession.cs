/*
 * Upload session contract: context, view, options and window handle, begin and end calls,
 * continuation and item checks, a display name, and collection of service commands.
 */
using System;
using System.Collections.Generic;

internal interface IUploadSession : IDisposable {
    IWebViewHost GetContext();

    bool IsActive();

    IUploadSessionView GetView();

    ExportJob GetOptions();

    void BeginSession();

    void EndSession();

    bool CanContinue();

    bool ValidateItem(ApplicationComponentBehaviourFlags filter);

    string GetDisplayName();

    /// <summary>
    /// The list is passed by ref, so an implementation may replace it, not only add to it.
    /// </summary>
    void CollectServices(ref List<ServiceCommands> services);

    IntPtr GetHandle();
}
