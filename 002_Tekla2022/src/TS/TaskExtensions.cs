/*
 * Blocks the calling thread until a task finishes while pumping callbacks on that same thread.
 * WaitSynchronously installs a SingleThreadContext as current, posts a continuation that awaits
 * the task, and runs the queue until a stop callback is dequeued; the previous context is restored
 * afterwards. Because the await captures the installed context, its resumption is queued back to
 * this loop. A faulted task's exception is stored on the context and thrown from the loop inside
 * an AggregateException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal static class TaskSyncExtensions
{
	private sealed class SyncWaitState
	{
		public Task Task;

		public SingleThreadContext Context;

		/// <summary>
		/// On failure the exception is stored before rethrowing, so the loop throws right after
		/// this callback returns. The finally queues the stop behind any work already posted.
		/// </summary>
		internal async void RunContinuation(object state)  {
			try
			{
				await this.Task;
			}
			catch (Exception exception)
			{
				this.Context.SetPendingException(exception);
				throw;
			}
			finally
			{
				this.Context.RequestStop();
			}
		}
	}
	private sealed class SingleThreadContext : SynchronizationContext
	{
		private bool stopRequested;

		private Exception pendingException;

		/// <summary>
		/// A Set made while no thread waits stays signalled, so a Post between the loop's empty
		/// check and WaitOne is not lost.
		/// </summary>
		private readonly AutoResetEvent workAvailable = new AutoResetEvent(false);

		private readonly Queue<Tuple<SendOrPostCallback, object>> queue = new Queue<Tuple<SendOrPostCallback, object>>();

		public SingleThreadContext()  {
		}
		public Exception GetPendingException()  {
			return this.pendingException;
		}

		public void SetPendingException(Exception exception)  {
			this.pendingException=exception;
		}

		public override void Send(SendOrPostCallback callback,object state)  {
			throw new NotSupportedException(StringPool.GetString(744462499));
		}
		public override void Post(SendOrPostCallback callback,object state)  {
			bool locked=false;
			try
			{
				Monitor.Enter(this.queue,ref locked);
				this.queue.Enqueue(Tuple.Create(callback,state));
			}
			finally
			{
				if (locked)
				{
					Monitor.Exit(this.queue);
				}
			}
			this.workAvailable.Set();
		}

		public void RequestStop()  {
			this.Post(this.OnStopRequested,null);
		}

		/// <summary>
		/// Runs callbacks in FIFO order, outside the lock so that a callback may Post again.
		/// </summary>
		public void RunMessageLoop()  {
			while (!this.stopRequested)
			{
				Tuple<SendOrPostCallback, object> task=null;
				lock (this.queue)
				{
					if (this.queue.Count > 0)
					{
						task=this.queue.Dequeue();
					}
				}
				if (task != null)
				{
					task.Item1(task.Item2);
					if (this.GetPendingException() != null)
					{
						throw new AggregateException(StringPool.GetString(744462587),
							this.GetPendingException());
					}
				}
				else
				{
					this.workAvailable.WaitOne();
				}
			}
		}

		/// <summary>
		/// Returns itself, so every copy shares one queue and one stop flag.
		/// </summary>
		public override SynchronizationContext CreateCopy()  {
			return this;
		}

		private void OnStopRequested(object state)  {
			this.stopRequested=true;
		}
	}
	/// <summary>
	/// Each implicit conversion from T creates a new box, and the conversion to T reads the current
	/// value.
	/// </summary>
	public sealed class ValueBox<T>
	{
		private T value;

		public ValueBox(T value)  {
			this.SetValue(value);
		}

		public T GetValue()  {
			return this.value;
		}

		public void SetValue(T value)  {
			this.value=value;
		}

		public static implicit operator T(ValueBox<T> box)  {
			return box.GetValue();
		}

		public static implicit operator ValueBox<T>(T value)  {
			return new ValueBox<T>(value);
		}
	}
	private sealed class TaskResultState<T>
	{
		public Task<T> task;

		public T result;

		public SingleThreadContext context;

		internal async void RunContinuation(object state)  {
			try
			{
				T value=await this.task;
				this.result=value;
			}
			catch (Exception exception)
			{
				this.context.SetPendingException(exception);
				throw;
			}
			finally
			{
				this.context.RequestStop();
			}
		}
	}
	public static void WaitSynchronously(
		this Task task)  {
		SyncWaitState state=new SyncWaitState();
		state.Task=task;
		SynchronizationContext previous=SynchronizationContext.Current;
		state.Context=new SingleThreadContext();
		SynchronizationContext.SetSynchronizationContext(state.Context);
		try
		{
			state.Context.Post(state.RunContinuation,null);
			state.Context.RunMessageLoop();
		}
		finally
		{
			SynchronizationContext.SetSynchronizationContext(previous);
		}
	}
	public static T WaitSynchronously<T>(this Task<T> task)  {
		TaskResultState<T> state=new TaskResultState<T>();
		state.task=task;
		SynchronizationContext previous=SynchronizationContext.Current;
		state.context=new SingleThreadContext();
		SynchronizationContext.SetSynchronizationContext(state.context);
		try
		{
			// The result stays default(T) unless the awaited task succeeds.
			state.result=default(T);
			state.context.Post(state.RunContinuation,null);
			state.context.RunMessageLoop();
		}
		finally
		{
			SynchronizationContext.SetSynchronizationContext(previous);
		}
		T result=state.result;
		return result;
	}
}
