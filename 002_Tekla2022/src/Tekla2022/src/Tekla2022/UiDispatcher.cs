/*
 * Runs actions on a lazily started background STA thread that hosts a WPF Dispatcher. The first
 * ShowConfirm or ShowWarning starts the thread, which stores its dispatcher in a static field and
 * signals that it is ready. Both methods then log and queue the action, or log an error when no
 * live dispatcher exists. Dismiss shuts the dispatcher down and clears both statics, so the next
 * call starts a fresh thread.
 */
using System;
using System.Threading;
using System.Windows.Threading;

internal sealed class UiDispatcher : IDialogService
{
	private sealed class DispatcherStart
	{
		public ManualResetEventSlim Ready;

		internal void RunDispatcher()
		{
			UiDispatcher.dispatcher = Dispatcher.CurrentDispatcher;
			Ready.Set();
			try
			{
				Dispatcher.Run();
			}
			catch (Exception ex)
			{
				Logger.LogFatal(StringPool.GetString(744397715), ex);
			}
		}
	}

	private static Thread dispatcherThread;

	private static Dispatcher dispatcher;

	private static void StartDispatcher()
	{
		DispatcherStart start = new DispatcherStart();
		start.Ready = new ManualResetEventSlim();
		dispatcherThread = new Thread(start.RunDispatcher);
		dispatcherThread.SetApartmentState(ApartmentState.STA);
		dispatcherThread.IsBackground = true;
		dispatcherThread.Start();
		// Waits at most one second. If the thread has not stored its dispatcher by then, callers
		// see null and log an error instead of running the action.
		start.Ready.Wait(TimeSpan.FromSeconds(1.0));
	}

	public void ShowConfirm(string message, Action action)
	{
		if (dispatcherThread == null)
		{
			StartDispatcher();
		}
		if (dispatcher != null && !dispatcher.HasShutdownStarted && !dispatcher.HasShutdownFinished)
		{
			Logger.LogWarning(StringPool.GetString(744396883) + message + StringPool.GetString(744396922), null);
			// Invoke blocks until the action finishes, whereas ShowWarning uses BeginInvoke and
			// returns at once.
			dispatcher.Invoke(DispatcherPriority.Normal, action);
			return;
		}
		Logger.LogError(StringPool.GetString(744396957), null);
	}

	public void ShowWarning(string message, Action action)
	{
		if (dispatcherThread == null)
		{
			StartDispatcher();
		}
		if (dispatcher != null && !dispatcher.HasShutdownStarted && !dispatcher.HasShutdownFinished)
		{
			Logger.LogWarning(StringPool.GetString(744397053) + message + StringPool.GetString(744396922), null);
			dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
			return;
		}
		Logger.LogError(StringPool.GetString(744397086) + message + StringPool.GetString(744397115), null);
	}

	private static void ShutdownDispatcher()
	{
		try
		{
			if (dispatcher != null && !dispatcher.HasShutdownStarted)
			{
				dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
			}
			dispatcher = null;
		}
		catch
		{
		}
		try
		{
			dispatcherThread?.Join(TimeSpan.FromSeconds(0.5));
			dispatcherThread = null;
		}
		catch
		{
		}
	}

	public void Dismiss()
	{
		ShutdownDispatcher();
	}
}
