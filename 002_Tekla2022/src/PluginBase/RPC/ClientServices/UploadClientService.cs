/*
 * Sends upload-related calls from the plugin to its client side: each method hands the inherited
 * CallClientMethod its own MethodInfo and any arguments, and the class replaces the base namespace
 * with its own.
 */
using System.Collections.Generic;
using System.Reflection;
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;

namespace PluginCore.Upload.RPC.ClientServices
{
	internal class UploadClientService : BaseClientService
	{
		public override string ClientServiceNamespace => StringTable.Resolve(-1556146484);

		public void UpdateCustomColumnsUI(List<PluginWeb_CustomColumn> customColumns)
		{
			// Reflection ties the call to this method, so renaming it changes the MethodInfo that
			// is passed.
			CallClientMethod(MethodInfo.GetCurrentMethod(), customColumns);
		}

		public void ExportProcessingInfoUI(PluginWeb_ExportResult exportResult)
		{
			CallClientMethod(MethodInfo.GetCurrentMethod(), exportResult);
		}

		public void SetCancelInProgress()
		{
			CallClientMethod(MethodInfo.GetCurrentMethod());
		}

		public void BlockUploadCancellation()
		{
			CallClientMethod(MethodInfo.GetCurrentMethod());
		}

		public void UpdateAngularWebFiles(List<PluginWeb_File> updatedFiles)
		{
			CallClientMethod(MethodInfo.GetCurrentMethod(), updatedFiles);
		}
	}
}
