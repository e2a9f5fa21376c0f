/*
 * Web view environment for an upload session: exposes host, model, options and status objects, add
 * and remove pairs for model-changed, view-changed and status events, and calls to reset or
 * refresh the session and to add or remove ExportJob models.
 */
using System;

public interface IUploadSessionView : IWebViewEnvironment {
    ComponentRegistry GetSessionHost();

    IProjectContext GetSessionModel();

    EnvironmentConfig GetSessionOptions();

    ModelWrapper GetSessionStatus();

    void AddModelChangedHandler(EventHandler<ModelChangedEventArgs> handler);

    void RemoveModelChangedHandler(EventHandler<ModelChangedEventArgs> handler);

    void AddViewChangedHandler(EventHandler<EventArgs> handler);

    void RemoveViewChangedHandler(EventHandler<EventArgs> handler);

    void AddStatusHandler(EventHandler<ContextEventArgs> handler);

    void RemoveStatusHandler(EventHandler<ContextEventArgs> handler);

    void ResetSession();

    void AddModel(ExportJob model);

    void RemoveModel(ExportJob model);

    void RefreshSession();
}
