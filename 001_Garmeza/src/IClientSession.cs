/*
 * Session that is bound to an upload view through Attach and is notified through OnViewLoaded.
 */
using System.Web;

public interface IClientSession
{
	void Attach(IUploadSessionView view);
	void OnViewLoaded();
}
