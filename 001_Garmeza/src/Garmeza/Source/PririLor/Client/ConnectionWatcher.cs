using System;

internal sealed class ConnectionWatcher : ComponentHostBase
{
    private HandleCache cache;

    private HandleCache GetCache()
    {
        if (this.cache == null)
        {
            this.cache = new HandleCache(GetModel());
        }
        return this.cache;
    }

    protected override ExportContext CreateContext()
    {
        ImportOptions options;
        ExportContext context;
        using (MessageBoxHelper.GetSession().BeginOperation(MessageCatalog.Exporting))
        {
            options = GetCache().Subscribe(new Action<ExportJob>(this.OnJobQueued));
            context = default(ExportContext);
            context.Host = options;
        }

        return context;
    }

    private void OnJobQueued(ExportJob queue)
    {
        if (!GetCache().TryBegin(queue))
        {
            return;
        }
        ThreadingHelper.InvokeOnContext(delegate
        {
            try
            {
                GetModel().Synchronize(queue);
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
        GetContext().Reset();

        EndSession();
    }

    protected override void OnAttached()
    {
    }

    protected override void OnOperationCompleted(string str, Notifier.NoticeKind x, int val)
    {
    }

    private void OnRootClosed(object obj, EventArgs eventArgs)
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
        GetContext().Attach(GetRootElement());
    }
}
