using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PluginCore.Upload.RPC.ClientServices
{
	internal class UploadClientService : BaseClientService
	{
		public override string ClientServiceNamespace { get; } = "PluginCore.Upload.Clients";

		public void UpdateCustomColumnsUI(List<PluginWeb_CustomColumn> customColumns)
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), new object[] {customColumns});
		}

		public void ExportProcessingInfoUI(PluginWeb_ExportResult exportResult)
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), new object[] {exportResult});
		}

		public void SetCancelInProgress()
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
		}

		public void BlockUploadCancellation()
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), Array.Empty<object>());
		}

		public void UpdateAngularWebFiles(List<PluginWeb_File> updatedFiles)
		{
			NotifyRemote(MethodBase.GetCurrentMethod(), new object[] {updatedFiles});
		}
	}
}
