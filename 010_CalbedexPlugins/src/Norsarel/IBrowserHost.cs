using System;
using Calbedex.Plugins.Core.Shared.Services;

namespace ExportWizard
{
	/// <summary>
	/// A screen of the older ExportWizard that hosts a web page in a browser (BrowserWindow, ModelPreviewHost): the
	/// page's client services are called through it.
	/// </summary>
	public interface IBrowserHost : IDisposable
	{
		void InvokeService<ClientServiceType>(Action<ClientServiceType> action) where ClientServiceType : BaseClientService, new();
	}
}
