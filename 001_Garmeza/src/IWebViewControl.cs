/*
 * Web view control with paired add and remove methods for source-changed and active-changed
 * handlers, a source check, a source clear, and a lookup from a window handle to MessageEventArgs.
 * As with events, removing a handler only works with the same delegate instance that was added.
 */
using System;
using System.Web;


internal interface IWebViewControl
{
	void AddSourceChangedHandler(EventHandler<MessageEventArgs> handler);
	void RemoveSourceChangedHandler(EventHandler<MessageEventArgs> handler);
	void AddActiveChangedHandler(EventHandler<bool> handler);
	void RemoveActiveChangedHandler(EventHandler<bool> handler);
	bool HasSource();
	MessageEventArgs LookupProjectFile(IntPtr handle);
	void ClearSource();
}
