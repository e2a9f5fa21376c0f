/*
 * Runs work on a synchronization context recorded by CaptureContext, or on new threads. The
 * InvokeOnContext overloads block through Send, catch any exception inside the callback and
 * rethrow it on the calling thread with its original stack trace. PostToContext only queues the
 * work. CaptureContext must run first, on a thread whose SynchronizationContext.Current is not
 * null, or every context call fails on a null reference.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

internal static class ThreadingHelper {
    private static SynchronizationContext context;
    private static Mutex gate = new Mutex(false);

    public static void CaptureContext() {
        context = SynchronizationContext.Current;
    }

    public static void ReleaseGate() {
        InvokeOnContext(() => {
            // Mutex ownership is per thread, so the release runs on the context's thread; if that
            // thread does not own the gate, ReleaseMutex throws and the exception is rethrown to
            // this caller.
            gate.ReleaseMutex();
        }, null);
    }

    public static void InvokeOnContext(System.Action action, object state) {
        System.Exception error = null;
        context.Send((object arg) => {
            System.Exception caught = default;
            try {
                action();
            } catch (System.Exception ex) {
                caught = ex;
            }
            // Send returns only after this callback finishes, so the check below already sees this
            // value.
            error = caught;
        }, state);

        if (error != null) {
            ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    public static void InvokeOnContext(System.Action<object> action, object state) {
        System.Exception error = null;
        context.Send((object arg) => {
            System.Exception caught = default;
            try {
                action(arg);
            }
            catch (System.Exception ex) {
                caught = ex;
            }
            error = caught;
        }, state);

        if (error != null) {
            ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    public static T InvokeOnContext<T>(System.Func<T> producer) {
        T result = default;
        System.Exception error = null;
        context.Send((object arg) => {
            System.Exception caught = default;
            try {
                T value = producer();
                result = value;
            }
            catch (System.Exception ex) {
                caught = ex;
            }
            error = caught;
        }, null);

        // On failure this throws before returning, so callers never receive a default(T) from a
        // failed producer.
        if (error != null) {
            ExceptionDispatchInfo.Capture(error).Throw();
        }

        return result;
    }

    public static void PostToContext(System.Action<object> action, object state) {
        // Post does not wait, so exceptions from the action stay on the context's thread and never
        // reach this caller.
        SendOrPostCallback callback = new SendOrPostCallback(action.Invoke);
        context.Post(callback, state);
    }

    public static void RunOnNewThread(System.Action action) {
        System.Action work = action;
        System.Threading.Thread thread = new System.Threading.Thread(() => {
            work();
        });
        thread.Start();
    }

    public static void RunOnStaThread(System.Action action) {
        System.Action work = action;
        System.Threading.Thread thread = new System.Threading.Thread(() => {
            work();
        });
        // The apartment state has to be set before Start; setting it afterward throws.
        thread.SetApartmentState(System.Threading.ApartmentState.STA);
        thread.Start();
    }

    public static void RunInBackground(System.Action action) {
        System.Action work = action;
        new System.Threading.Thread(() => {
            work();
        })
        {
            // A background thread does not keep the process alive, unlike the one from
            // RunOnNewThread.
            IsBackground = true
        }.Start();
    }
}
