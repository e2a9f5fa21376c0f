/*
 * Sends upload-related UI updates to the client side: each method forwards its own reflected
 * MethodBase and its arguments, in order, to the inherited ExecuteClientServiceMethod. The
 * override returns the same "Client" namespace as BaseClientService.
 */
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;
using System.Reflection;

namespace PluginCore.Upload.RPC.ClientServices
{
	internal class UploadClientService : BaseClientService
	{
		public override string ClientServiceNamespace
		{
			get
			{
				return "Client";
			}
		}

		/// <summary>
		/// Renaming one of these methods, or changing its parameters, changes the MethodBase that
		/// is passed along.
		/// </summary>
		public void UpdateCustomColumnsUI(List<PluginWeb_CustomColumn> customColumns)
		{
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[] { customColumns });
		}

		public void ExportProcessingInfoUI(PluginWeb_ExportResult exportResult)
		{
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[] { exportResult });
		}

		public void SetCancelInProgress()
		{
			// Methods without parameters pass an empty argument array rather than null.
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[0]);
		}

		public void BlockUploadCancellation()
		{
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[0]);
		}

		public void UpdateAngularWebFiles(List<PluginWeb_File> updatedFiles)
		{
			ExecuteClientServiceMethod(MethodBase.GetCurrentMethod(), new object[] { updatedFiles });
		}
	}
}
