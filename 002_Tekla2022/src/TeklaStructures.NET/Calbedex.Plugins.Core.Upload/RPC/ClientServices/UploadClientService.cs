/*
 * Extends the base proxy for the upload dialog page and reports uploadPlugin as its namespace.
 * Each method forwards its own MethodBase and its arguments to NotifyRemote.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.ClientServices
{
    using System.Collections.Generic;
    using System.Reflection;

    using Calbedex.Plugins.Core.Shared.Services;
    using Calbedex.Plugins.Core.Upload.Dialog.Components.PropertyMapping;
    using Calbedex.Plugins.Core.Upload.Dialog.Properties;
    using Calbedex.Plugins.Core.Upload.RPC.Models;

    internal class UploadClientService : BaseClientService
    {
        public override string ClientServiceNamespace => "uploadPlugin";
        
        public void ExportProcessingInfoUI(PluginWeb_ExportResult exportResult)
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { exportResult });
        }

        public void UpdateAngularWebFiles(List<PluginWeb_File> updatedFiles)
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { updatedFiles });
        }

        /// <summary>
        /// Arguments are sent in the order fileGUID, msg, handle; AddErrorMsgForFile below uses the
        /// same shape.
        /// </summary>
        public void AddWarningMsgForFile(string fileGUID, string msg, string handle)
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { fileGUID, msg, handle });
        }

        public void AddErrorMsgForFile(string fileGUID, string msg, string handle)
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { fileGUID, msg, handle });
        }
        
        /// <summary>
        /// Wraps the single id in a one-element list and delegates. Because GetCurrentMethod runs
        /// inside UpdateVisibilityForColumns, the notification carries that method, not
        /// UpdateColumnVisibility.
        /// </summary>
        public void UpdateColumnVisibility(LongId columnId, bool newVisibility)
        {
            List<LongId> columnIdsList = new List<LongId> { columnId };

            this.UpdateVisibilityForColumns(columnIdsList, newVisibility);
        }

        public void UpdateVisibilityForColumns(List<LongId> columnIds, bool newVisibility)
        {
            // Sends the whole id list and one visibility flag that applies to every listed column.
            this.NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { columnIds, newVisibility });
        }
        
        public void SendErrorOverlayParameters(PluginWeb_ErrorOverlayParams errorParams)
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { errorParams });
        }

        /// <summary>
        /// Both enum values are sent together as the two arguments.
        /// </summary>
        public void ModelTypesGenerator(CustomPropertyId customPropertyIdEnum, CustomMappingPropertyId customMappingPropertyId)
        {
            this.NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { customPropertyIdEnum, customMappingPropertyId });
        }
    }
}
