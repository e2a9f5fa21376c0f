using System;

internal sealed class ConnectionWatcher : ComponentHostBase
{
    private HandleCache cache;

    /// <summary>
    /// Opens the web window of the signed-in session over the host; it stays open until the user closes it.
    /// </summary>
    public static void OpenModal(IWebViewHost host)
    {
        ConnectionWatcher watcher = Create<ConnectionWatcher>(host, ModelLoader.Validating.Load(host), new object[0]);
        if (watcher == null || !watcher.CanContinue())
        {
            return;
        }
        watcher.TryClose();
    }

    private HandleCache GetCache()
    {
        if (this.cache == null)
        {
            this.cache = new HandleCache(GetSessionView());
        }
        return this.cache;
    }

    protected override ExportContext CreateContext()
    {
        ImportOptions options;
        ExportContext context;
        using (MessageBoxHelper.GetSession().GetWindowState(MessageCatalog.Exporting))
        {
            options = GetCache().GetOpenCommands(new Action<ExportJob>(this.OnJobQueued));
            context = default(ExportContext);
            context.Host = options;
        }

        return context;
    }

    private void OnJobQueued(ExportJob queue)
    {
        if (!GetCache().SelectedLicense(queue))
        {
            return;
        }
        ThreadingHelper.InvokeOnContext(delegate()
        {
            try
            {
                GetSessionView().AddModel(queue);
            }
            catch (Exception ex)
            {
                Logger.LogError(
                    ResourceStrings.LookupString(-337353158) + queue?.Name + ResourceStrings.LookupString(-337353212) + ex.Message,
                    ex);
                return;
            }
            OnSessionClosing();
        }, null);
    }

    protected override bool CanClose()
    {
        return ActiveSourceRelay.GetInstance().HasSource();
    }

    protected override void OnCloseConfirmed()
    {
        ThreadingHelper.InvokeOnContext(new Action(AttachToRoot), null);
    }

    protected override void OnSessionClosing()
    {
        GetContext().ScheduleClose();

        EndSession();
    }

    protected override void OnAttached()
    {
    }

    protected override void OnOperationCompleted(string str, Notifier.NoticeKind x, int val)
    {
    }

    private void OnRootClosed(object sender, EventArgs eventArgs)
    {
        Logger.LogDebug(ResourceStrings.LookupString(-337353147), null);
        if (GetRootElement() != null)
        {
            GetRootElement().RemoveClosedHandler(new EventHandler(this.OnRootClosed));
        }

        EndSession();
    }

    private void AttachToRoot()
    {
        GetRootElement().AddClosedHandler(new EventHandler(this.OnRootClosed));
        Logger.LogDebug(ResourceStrings.LookupString(-337377903), null);
        GetContext().SafeLaunchPlugin(GetRootElement());
    }
}
