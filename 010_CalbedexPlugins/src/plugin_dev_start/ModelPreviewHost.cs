using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;

using Calbedex.Plugins.Core.Shared;
using Calbedex.Plugins.Core.Shared.Data;
using Calbedex.Plugins.Core.Shared.Services;

namespace ExportWizard
{
  public sealed partial class ModelPreviewHost : UserControl, IBrowserHost, IDisposable, System.Windows.Markup.IComponentConnector {
    protected readonly string ItemKey;
    private BrowserControl viewer;
    private bool disposed;
    private EventHandler disposedHandlers;
    internal Grid PreviewGrid;
    private bool contentLoaded;

    public ModelPreviewHost(string itemKey) {
      ItemKey = itemKey;
      WindowHelper.LoadComponent(this, ResourceLookup.GetString(-697918958));
    }

    public void AddDisposedHandler(EventHandler handler)
    {
      var eventHandler = disposedHandlers;
      EventHandler eventHandler2;
      do {
        eventHandler2 = eventHandler;
        var value = (EventHandler) Delegate.Combine(eventHandler2, handler);
        eventHandler = Interlocked.CompareExchange(ref disposedHandlers, value, eventHandler2);
      } while (eventHandler != eventHandler2);
    }

    public void RemoveDisposedHandler(EventHandler handler)
    {
      var eventHandler = disposedHandlers;
      EventHandler eventHandler2;
      do {
        eventHandler2 = eventHandler;
        var value = (EventHandler) Delegate.Remove(eventHandler2, handler);
        eventHandler = Interlocked.CompareExchange(ref disposedHandlers, value, eventHandler2);
      } while (eventHandler != eventHandler2);
    }

    public string GetItemKey()
    {
      return ItemKey;
    }

    public void ShowPreview(PageSource source, string name, NavigationOptions options)
    {
      ClearPreview();
      var derived = new BrowserControl(source, name, options.Mode, options.Settings);
      viewer = derived;
      if (options.StartUri != null) Navigate(options.StartUri);
      PreviewGrid.Children.Add(viewer);
    }

    public void InvokeService<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : BaseClientService, new()
    {
      var holder = new ServiceActionHolder<ClientServiceType>();
      holder.ServiceAction = action;
      holder.Host = this;
      if (viewer is null)
        return;
      UiThread.Invoke(new Action(holder.Execute));
    }

    public bool IsPreviewVisible()
    {
      return !(this.viewer == null) && this.viewer.IsVisible && this.IsVisible;
    }

    public BrowserControl GetPreview()
    {
      return this.viewer;
    }

    public void ExecuteCommands<ServiceCommandsType>(ServiceCommandsType commands) where ServiceCommandsType : CommandBase
    {
      if (this.viewer == null || this.disposed)
        return;
      this.viewer.ExecuteCommands(commands);
    }

    public void Navigate(Uri uri)
    {
      if (viewer is not null)
        this.Dispatcher.Invoke(new Action(() => viewer.Source = uri));
      else
        NotificationHub.GetInstance().Notify(string.Format(ResourceLookup.GetString(-697918876), uri), null);
    }

    public void FocusPreview()
    {
      this.Focus();
    }

    public void ClearPreview()
    {
      foreach (var child in this.PreviewGrid.Children)
        (child as IDisposable)?.Dispose();
      this.PreviewGrid.Children.Clear();
    }

    public void ShowItemPreview(EntityId entityId, string baseUri, string suffix)
    {
      string stratumType = entityId.ToString();
      string text = this.JoinSegments(new string[]{baseUri, stratumType, suffix ?? ResourceLookup.GetString(-697918533)});
      this.Navigate(new Uri(text));
    }

    private string JoinSegments(string[] segments)
    {
      string separator = ResourceLookup.GetString(-697901936);
      string[] values = segments;
      return string.Join(separator, values);
    }

    protected void ReleaseResources(bool disposing)
    {
      if (this.disposed) return;
      if (disposing)
      {
        try
        {
          this.disposedHandlers?.Invoke(this, EventArgs.Empty);
        }
        catch
        {
        }
        this.ClearPreview();
      }
      this.disposed = true;
    }

    public void Dispose()
    {
      this.ReleaseResources(true);
      GC.SuppressFinalize(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent() {
      if (contentLoaded) return;
      contentLoaded = true;
      System.Windows.Application.LoadComponent(this, new Uri(ResourceLookup.GetString(-697918579), UriKind.Relative));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
      if (connectionId == 1) {
        PreviewGrid = (Grid) target;
        return;
      }
      contentLoaded = true;
    }

    private sealed partial class ServiceActionHolder<T> where T : BaseClientService, new()
    {
      public Action<T> ServiceAction;
      public ModelPreviewHost Host;
    }
  }
}
