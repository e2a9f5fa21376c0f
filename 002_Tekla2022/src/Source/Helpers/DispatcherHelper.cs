/*
 * Runs work on a captured synchronization context or on new threads. CaptureContext must run
 * first, on the thread whose context is wanted. Until then the shared context is null, and the
 * invoke and post methods fail with NullReferenceException.
 */
using System;
using System.Threading;

static class UiDispatcher2
{
    static SynchronizationContext context = null;
    static readonly Mutex mutex = new Mutex(false);

    public static void CaptureContext() => context = SynchronizationContext.Current;

    /// <summary>
    /// Releases the mutex through the captured context, so the release runs on that context's
    /// thread.
    /// </summary>
    public static void GetMutexReleaseAction()
    {
        InvokeOnUiThread(() => { mutex.ReleaseMutex(); }, null);
    }

    /// <summary>
    /// The state is passed to Send, but the action never sees it.
    /// </summary>
    public static void InvokeOnUiThread(Action action, object state)
    {
        Exception tmpException = null;
        // Send blocks until the delegate finishes, so an exception caught inside can be rethrown
        // here on the caller's thread with its original stack trace.
        context.Send(delegate(object state2)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                tmpException = ex;
            }
        }, state);
        if (tmpException != null)
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(tmpException).Throw();
    }

    public static void InvokeOnUiThread(Action<object> actionWithState, object state)
    {
        Exception tmpException = null;
        context.Send(delegate(object state2)
        {
            try
            {
                actionWithState(state2);
            }
            catch (Exception ex)
            {
                tmpException = ex;
            }
        }, state);
        if (tmpException != null)
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(tmpException).Throw();
    }

    public static T InvokeOnUiThread<T>(Func<T> func)
    {
        T ret = default;
        Exception tmpException = null;
        context.Send(delegate
        {
            try
            {
                ret = func();
            }
            catch (Exception ex)
            {
                tmpException = ex;
            }
        }, null);
        if (tmpException != null)
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(tmpException).Throw();
        return ret;
    }

    /// <summary>
    /// Post queues the action and returns at once, so its exceptions are not caught or rethrown
    /// here.
    /// </summary>
    public static void PostToUiThread(Action<object> action, object state)
    {
        var sendOrPostCallback = new SendOrPostCallback(action);
        context.Post(sendOrPostCallback, state);
    }

    public static void RunOnNewThread(Action action)
    {
        // Runs on a foreground thread, which keeps the process alive until the action ends, unlike
        // RunOnBackgroundThread.
        new Thread(new ThreadStart(() => action())).Start();
    }

    public static void RunOnStaThread(Action action)
    {
        var thread = new Thread(() => action());
        // The apartment state must be set before Start, for components that require a
        // single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public static void RunOnBackgroundThread(Action action)
    {
        new Thread((() => action()))
            { IsBackground = true }.Start();
    }
}
