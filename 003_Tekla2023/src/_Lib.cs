/// <summary>
/// Runs work on a captured synchronization context or on new threads. CaptureContext must run
/// first, on the UI thread, because every Send and Post goes through the stored context. The
/// SendAndWait overloads block until the callback has run, catch any exception in a capture object,
/// and rethrow it on the caller's thread. PostAsync queues the work without waiting. A
/// process-local mutex is released through a cached delegate that is sent to the context.
/// </summary>
internal static class UiThreadInvoker
{
	/// <summary>
	/// This stays null until CaptureContext runs. If Current was null on the capturing thread,
	/// every Send and Post throws NullReferenceException.
	/// </summary>
	private static System.Threading.SynchronizationContext _context;

	private static readonly System.Threading.Mutex _mutex = new System.Threading.Mutex(false);

	public static void CaptureContext()
	{
		_context = System.Threading.SynchronizationContext.Current;
	}

	/// <summary>
	/// The release is sent to the context's thread because only the thread that owns a Mutex may
	/// release it. A call from any other thread throws ApplicationException.
	/// </summary>
	public static void ReleaseMutexOnUi()
	{
		System.Action action;
		// The release delegate is built once and then cached in MutexGate.ReleaseAction for later
		// calls.
		if ((action = UiThreadInvoker.MutexGate.ReleaseAction) == null)
		{
			System.Action action2 = (UiThreadInvoker.MutexGate.ReleaseAction = new System.Action(UiThreadInvoker.MutexGate.Instance.ReleaseGate));
			action = action2;
		}
		SendAndWait(action, null);
	}

	public static void SendAndWait(System.Action action, object state)
	{
		UiThreadInvoker.SendActionCapture capture = new UiThreadInvoker.SendActionCapture();
		capture.Callback = action;
		capture.Error = null;
		// Send blocks until the callback finishes on the context's thread. Any exception is stored
		// in capture instead of escaping on that thread.
		_context.Send(new System.Threading.SendOrPostCallback(capture.Invoke), state);
		if (capture.Error != null)
		{
			// ExceptionDispatchInfo keeps the original stack trace, which a plain rethrow of the
			// stored exception would replace.
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(capture.Error).Throw();
		}
	}

	public static void SendAndWait(System.Action<object> action, object state)
	{
		UiThreadInvoker.ParamActionCapture capture = new UiThreadInvoker.ParamActionCapture();
		capture.Callback = action;
		capture.Error = null;
		_context.Send(new System.Threading.SendOrPostCallback(capture.Invoke), state);
		if (capture.Error != null)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(capture.Error).Throw();
		}
	}

	public static T SendAndWait<T>(System.Func<T> function)
	{
		UiThreadInvoker.ResultCapture<T> capture = new UiThreadInvoker.ResultCapture<T>();
		capture.Function = function;
		// Result stays default(T) if Function throws, but the rethrow below means callers never
		// receive it.
		capture.Result = default(T);
		capture.Error = null;
		_context.Send(new System.Threading.SendOrPostCallback(capture.Invoke), null);
		if (capture.Error != null)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(capture.Error).Throw();
		}
		return capture.Result;
	}

	public static void PostAsync(System.Action<object> action, object state)
	{
		// Post returns at once, so an exception thrown by action surfaces on the context's thread,
		// not here.
		System.Threading.SendOrPostCallback sendOrPostCallback = new System.Threading.SendOrPostCallback(action.Invoke);
		_context.Post(sendOrPostCallback, state);
	}

	public static void RunOnThread(System.Action action)
	{
		UiThreadInvoker.ThreadActionRunner runner = new UiThreadInvoker.ThreadActionRunner();
		runner.Work = action;
		// This is a foreground thread, so it keeps the process alive until action finishes.
		System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(runner.Run));
		thread.Start();
	}

	public static void RunOnStaThread(System.Action action)
	{
		UiThreadInvoker.ActionRunner runner = new UiThreadInvoker.ActionRunner();
		runner.Work = action;
		System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(runner.Run));
		// The apartment state must be set before Start. An STA thread is what COM objects and
		// WinForms or WPF UI created inside action need.
		thread.SetApartmentState(System.Threading.ApartmentState.STA);
		thread.Start();
	}

	public static void RunInBackground(System.Action action)
	{
		UiThreadInvoker.BackgroundActionRunner runner = new UiThreadInvoker.BackgroundActionRunner();
		runner.Work = action;
		System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(runner.Run))
		{
			IsBackground = true
		};
		thread.Start();
	}

	private sealed class ActionRunner
	{
		public System.Action Work;

		internal void Run()
		{
			ActionRunner runner = this;
			runner.Work();
		}
	}

	private sealed class ParamActionCapture
	{
		public System.Action<object> Callback;

		public System.Exception Error;

		internal void Invoke(object state)
		{
			try
			{
				this.Callback(state);
			}
			catch (System.Exception ex)
			{
				// The exception is kept for SendAndWait to rethrow after Send returns.
				this.Error = ex;
			}
		}
	}

	private sealed class BackgroundActionRunner
	{
		public System.Action Work;

		internal void Run()
		{
			BackgroundActionRunner runner = this;
			runner.Work();
		}
	}

	private sealed class SendActionCapture
	{
		public System.Action Callback;

		public System.Exception Error;

		internal void Invoke(object state)
		{
			try
			{
				this.Callback();
			}
			catch (System.Exception ex)
			{
				this.Error = ex;
			}
		}
	}

	private sealed class ThreadActionRunner
	{
		public System.Action Work;

		internal void Run()
		{
			ThreadActionRunner runner = this;
			runner.Work();
		}
	}

	[System.Serializable]
	private sealed class MutexGate
	{
		/// <summary>
		/// This single shared instance supplies the ReleaseGate method behind the cached
		/// ReleaseAction.
		/// </summary>
		public static readonly UiThreadInvoker.MutexGate Instance = new UiThreadInvoker.MutexGate();

		public static System.Func<bool> WaitPredicate;

		public static System.Action ReleaseAction;

		internal bool AcquireMutex()
		{
			// WaitOne has no timeout and blocks until the mutex is free.
			return UiThreadInvoker._mutex.WaitOne();
		}

		internal void ReleaseGate()
		{
			UiThreadInvoker._mutex.ReleaseMutex();
		}
	}

	private sealed class ResultCapture<T>
	{
		public T Result;

		public System.Func<T> Function;

		public System.Exception Error;

		internal void Invoke(object state)
		{
			try
			{
				UiThreadInvoker.ResultCapture<T> capture = this;
				capture.Result = capture.Function();
			}
			catch (System.Exception ex)
			{
				UiThreadInvoker.ResultCapture<T> capture2 = this;
				capture2.Error = ex;
			}
		}
	}
}
