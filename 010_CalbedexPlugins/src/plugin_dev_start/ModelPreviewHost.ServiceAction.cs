namespace ExportWizard
{
  public sealed partial class ModelPreviewHost
  {
    // The lost part of the page-service call: it waits for the page's client service in the preview's browser and
    // hands it to the caller (as the built web window's UseService does).
    private sealed partial class ServiceActionHolder<T>
    {
      public void Execute()
      {
        ScriptWebView viewer = Host.viewer;
        if (viewer != null)
        {
          ServiceAction(viewer.GetServiceAsync<T>().GetAwaiter().GetResult());
        }
      }
    }
  }
}
