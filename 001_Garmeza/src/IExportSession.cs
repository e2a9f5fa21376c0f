/*
 * Disposable sink for export progress: a start signal, messages, formatted entries and a final
 * success flag.
 */
using System;
using System.Web;

public interface IExportSession:IDisposable
{
	void OnEntry(MessageCatalog.FormattedMessage entry);
	void OnMessage(string message);
	void OnStart();
	void OnFinished(bool success);
}
