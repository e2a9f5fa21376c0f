/*
 * Client proxy for the upload dialog. Each method sends its arguments to the client through
 * CallOnClient and identifies itself with its own MethodBase. The calls push export results,
 * refreshed file lists, per-file warnings and errors, column visibility, error overlay settings
 * and a pair of custom property ids. It also inherits the page-level calls of BaseClientService,
 * which read this class's ClientServiceNamespace value.
 */
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Upload.Dialog.Components.PropertyMapping;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using System.Reflection;

namespace Calbedex.Plugins.Core.Upload.RPC.ClientServices
{
    internal class UploadClientService : BaseClientService
    {
        public override string ClientServiceNamespace => "UploadClientService";

        public void ExportProcessingInfoUI(PluginWeb_ExportResult exportResult)
        {
            CallOnClient(MethodBase.GetCurrentMethod(), new object[] { exportResult });
        }

        public void UpdateAngularWebFiles(List<PluginWeb_File> updatedFiles)
        {
            CallOnClient(MethodBase.GetCurrentMethod(), new object[] { updatedFiles });
        }

        /// <summary>
        /// Warnings and errors differ only in the method they name; both send the file GUID, the
        /// message and the handle, in that order.
        /// </summary>
        public void AddWarningMsgForFile(string fileGUID, string msg, string handle)
        {
            CallOnClient(MethodBase.GetCurrentMethod(), new object[] { fileGUID, msg, handle });
        }
        
        public void AddErrorMsgForFile(string fileGUID, string msg, string handle)
        {
            CallOnClient(MethodBase.GetCurrentMethod(), new object[] { fileGUID, msg, handle });
        }

        public void UpdateColumnVisibility(LongId columnId, bool newVisibility)
        {
            // The single id is wrapped in a list so both cases share one path, which means the
            // MethodBase passed on belongs to UpdateVisibilityForColumns, not
            // UpdateColumnVisibility.
            var columnsToUpdate = new List<LongId>() { columnId };
            UpdateVisibilityForColumns(columnsToUpdate, newVisibility);
        }

        public void UpdateVisibilityForColumns(List<LongId> columnIds, bool newVisibility)
        {
            CallOnClient(MethodBase.GetCurrentMethod(), new object[] { columnIds, newVisibility });
        }

        public void SendErrorOverlayParameters(PluginWeb_ErrorOverlayParams errorParams)
        {
            CallOnClient(MethodBase.GetCurrentMethod(), new object[] { errorParams });
        }

        public void ModelTypesGenerator(CustomPropertyId customPropertyIdEnum, CustomMappingPropertyId customMappingPropertyId)
        {
            CallOnClient(MethodBase.GetCurrentMethod(), new object[] { customPropertyIdEnum, customMappingPropertyId });
        }
    }
}
