/*
 * Web view host for uploads. It lazily creates a service client for the current project and passes
 * it a message callback to build the host config. Messages the client accepts are applied to the
 * project on the UI thread, and the follow-up routine then runs. Startup registers a connected
 * handler, which removes itself after its first call.
 */
using System;

internal sealed class UploadProcess : WebViewHost
{
	private ServiceClient serviceClient;

	/// <summary>
	/// The client is created on first use and reused afterwards.
	/// </summary>
	private ServiceClient GetServiceClient() => serviceClient ?? (serviceClient = new ServiceClient(GetProject()));

	protected override SelectionBundle GetHostConfig()
	{
		// The scope returned by the message box host is disposed as soon as the config has been
		// built.
		using (MessageBoxService.GetHost().__nea0a1c233ef7b5a15880f4ee(CommandFactory.mtm))
		{
			return new SelectionBundle
			{
				Source = GetServiceClient().hvw(OnMessageReceived)
			};
		}
	}

	private void OnMessageReceived(Message document)
	{
		if (GetServiceClient().hvx(document))
		{
			UiDispatcher2.InvokeOnUiThread(() =>
			{
				try
				{
					GetProject().__n1923e52edc8eda03e8305585(document);
				}
				catch (Exception ex)
				{
					// Failures are logged and the method returns, so the follow-up routine does
					// not run for that message.
					Logger.LogFatal(StringPool.GetString(744402200) + document?.Name + StringPool.GetString(744402214) + ex.Message, ex);
					return;
				}
				__n3d0c0bfce127f0c50ffb7a87();
			}, null);
		}
	}

	protected override bool CanStart()
	{
		return SessionProvider.etb().__ncc4ae4f2f20a6c53b9470d8a();
	}

	protected override void OnStart()
	{
		UiDispatcher2.InvokeOnUiThread(delegate
		{
			GetWebView().__n2b3bc5bdadbf8d7a9f9efef5(OnConnected);
			Logger.LogInfo(StringPool.GetString(744410803), null);
			__n5bb0df9f689d9a12066edeb2().__n6e444a43a2702836ae584039(GetWebView());
		}, null);
	}

	protected override void __n3d0c0bfce127f0c50ffb7a87()
	{
		__n5bb0df9f689d9a12066edeb2().__nc49eda2f1b5b68b77046422e();
		__n582472cc65193a680b0edab4();
	}

	protected override void OnAttached()
	{
	}

	protected override void OnHostEvent(string message, MessageDispatcher.NotificationKind kind, int code)
	{
	}

	private void OnConnected(object sender, EventArgs e)
	{
		Logger.LogInfo(StringPool.GetString(744402279), null);
		if (GetWebView() != null)
		{
			// The handler unregisters itself, so it runs once for each registration.
			GetWebView().RemoveConnectedHandler(OnConnected);
		}
		__n582472cc65193a680b0edab4();
	}
}
