/*
 * Disposable scope whose first Dispose calls the message box host with true and false; later calls
 * do nothing.
 */
using System;

internal sealed class BusyScope : IDisposable
{
	private bool isDisposed;

	protected void ReleaseResources(bool disposing)
	{
		if (!isDisposed)
		{
			if (disposing)
			{
				MessageBoxService.GetHost().__ncd63a71bfcb6ca77d2660150(true, false);
			}
			isDisposed = true;
		}
	}

	public void Dispose()
	{
		ReleaseResources(true);
		GC.SuppressFinalize(this);
	}
}
