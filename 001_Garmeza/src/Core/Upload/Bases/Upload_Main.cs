using System;

public sealed class TeklaPlugin : CommentsPluginBase
{
    private ChangeHandler changeHandler;
    private readonly Tekla.Structures.Model.Model? model;
    private ViewSynchronizer viewSynchronizer;

    public TeklaPlugin(Tekla.Structures.Model.Model model) : base()
    {
        Logger.SetConsoleLevel(Calbedex.Plugins.Core.Logging.LogLevel.None);
        Logger.SetFileLevel(Calbedex.Plugins.Core.Logging.LogLevel.Debug);
        ArgumentGuards.ThrowIfNull<Tekla.Structures.Model.Model>(model, ResourceStrings.LookupString(-337319005), ResourceStrings.LookupString(-337323277));
        this.model = model;
        this.SetViewSynchronizer(new ViewSynchronizer(model));
    }

    public ViewSynchronizer GetContext2()
    {
        return this.viewSynchronizer;
    }

    private void SetViewSynchronizer(ViewSynchronizer synchronizer)
    {
        this.viewSynchronizer = synchronizer;
    }

    protected override IWebViewHost2 CreateRouteTable(ref System.Collections.Generic.List<ServiceCommands> services)
    {
        this.changeHandler = new ChangeHandler();
        this.changeHandler.AddClosedHandler(new System.EventHandler(this.OnHandlerClosed));
        return this.changeHandler;
    }

    protected override ICommentTarget CreateCommentService()
    {
        return new Calbedex.Plugins.Tekla.Comments.TeklaCommentsCommands(this);
    }

    protected override void OnCloseConfirmed()
    {
        System.Nullable<LongId> uploadType = this.GetOptions().Revision;
        if (uploadType.HasValue)
        {
            LongId type = uploadType.Value;
            string typeName = type.ToString();
            string baseUrl = this.GetDisplayName() + ResourceStrings.LookupString(-337363007);
            string url = String.Join(ResourceStrings.LookupString(-337367521), new string[]{
            baseUrl,
            typeName,
            ResourceStrings.LookupString(-337356388)
            });
            this.changeHandler.NavigateTo(url);
            this.GetContext().LaunchPlugin(this.changeHandler);
        }
    }

    protected override void OnLoaded()
    {
        IWebViewControl control = ActiveSourceRelay.GetInstance();
        control.AddActiveChangedHandler(new System.EventHandler<bool>(this.OnModelEvent));
    }

    protected override void OnTeardown()
    {
        IWebViewControl control = ActiveSourceRelay.GetInstance();
        control.RemoveActiveChangedHandler(new System.EventHandler<bool>(this.OnModelEvent));
    }

    public Tekla.Structures.Model.Model GetModel()
    {
        return this.model;
    }

    protected override void OnSessionClosing()
    {
    }

    private void RestartWorker()
    {
        this.GetContext().ClosePlugin(this.changeHandler.GetHostName());
    }

    private void OnHandlerClosed(object sender, System.EventArgs e)
    {
        this.changeHandler.Closed -= new System.EventHandler(this.OnHandlerClosed);
        this.RestartWorker();
        this.EndSession();
    }

    private void OnModelEvent(object sender, bool e)
    {
        this.RestartWorker();
        this.EndSession();
    }

    protected override void OnViewChanged(ModelChangedEventArgs args)
    {
        args.Message = this.GetDisplayName() + ResourceStrings.LookupString(-337363007);
        base.OnViewChanged(args);
        this.changeHandler.HandleChange(this, args);
    }
}
