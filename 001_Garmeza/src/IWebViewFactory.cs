/*
 * Loads an upload session view for a given web view host.
 */
using System.Web;

public interface IWebViewFactory
{
	IUploadSessionView Load(IWebViewHost host);
}
