/*
 * Pushes upload-state updates to the client side under the "plugins.upload" namespace. Every
 * method passes its own MethodBase from GetCurrentMethod to ClientInvoke, along with any argument
 * it has.
 */
using PluginCore.Shared.Services;
using PluginCore.Upload.RPC.Models;
using System.Collections.Generic;
using System.Reflection;

namespace PluginCore.Upload.RPC.ClientServices
{
    class UploadClientService : BaseClientService
    {
        public override string ClientServiceNamespace => "plugins.upload";
        /// <summary>
        /// Because the call is identified by the calling method, renaming any of these methods
        /// changes what ClientInvoke receives.
        /// </summary>
        public void UpdateCustomColumnsUI(List<PluginWeb_CustomColumn> customColumns)
            => ClientInvoke(MethodBase.GetCurrentMethod(), customColumns);

        public void ExportProcessingInfoUI(PluginWeb_ExportResult exportResult)
            => ClientInvoke(MethodBase.GetCurrentMethod(), exportResult);

        public void SetCancelInProgress()
            => ClientInvoke(MethodBase.GetCurrentMethod());
        public void BlockUploadCancellation()
            => ClientInvoke(MethodBase.GetCurrentMethod());

        public void UpdateAngularWebFiles(List<PluginWeb_File> updatedFiles) => ClientInvoke(MethodBase.GetCurrentMethod(), updatedFiles);
    }
}
