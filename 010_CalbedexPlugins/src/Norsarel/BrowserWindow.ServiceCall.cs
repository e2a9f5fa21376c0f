namespace ExportWizard
{
	public partial class BrowserWindow
	{
		// The lost part of the page-service call: it waits for the page's client service in the window's browser and
		// hands it to the caller (as the built web window's UseService does).
		private sealed partial class ServiceCall<T>
		{
			public void Run()
			{
				ScriptWebView browser = Owner.browser;
				if (browser != null)
				{
					Callback(browser.GetServiceAsync<T>().GetAwaiter().GetResult());
				}
			}
		}
	}
}
