/*
 * Pushes upload-dialog updates from the plugin to the remote client. Every method packs its
 * arguments into an object array in declared order. It hands that array to NotifyRemote together
 * with its own reflected MethodBase, so a method's name and parameter list are what the call
 * carries. No state is kept between calls.
 */
using Calbedex.Plugins.Core.Shared.Services;
using Calbedex.Plugins.Core.Upload.Dialog.Components.PropertyMapping;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using System.Reflection;
using CustomPropertyId = Calbedex.Plugins.Core.Upload.Dialog.Properties.CustomPropertyId;
using CustomMappingPropertyId = Calbedex.Plugins.Core.Upload.Dialog.Components.PropertyMapping.CustomMappingPropertyId;

namespace Calbedex.Plugins.Core.Upload.RPC.ClientServices
{
    internal class UploadClientService : BaseClientService
    {
        public override string ClientServiceNamespace => ResourceStrings.LookupString(-337316699);

        public void ExportProcessingInfoUI(PluginWeb_ExportResult exportResult)
        {
            NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { exportResult });
        }

        public void UpdateAngularWebFiles(List<PluginWeb_File> updatedFiles)
        {
            NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { updatedFiles });
        }

        public void AddWarningMsgForFile(string fileGUID, string msg, string handle)
        {
            NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { fileGUID, msg, handle });
        }

        public void AddErrorMsgForFile(string fileGUID, string msg, string handle)
        {
            NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { fileGUID, msg, handle });
        }

        /// <summary>
        /// Wraps the single id in a one-element list and delegates. The notification therefore goes
        /// out under UpdateVisibilityForColumns rather than this method's name; for example, column
        /// 7 becomes the list [7].
        /// </summary>
        public void UpdateColumnVisibility(LongId columnId, bool newVisibility)
        {
            var columnIds = new List<LongId> { columnId };
            UpdateVisibilityForColumns(columnIds, newVisibility);
        }

        public void UpdateVisibilityForColumns(List<LongId> columnIds, bool newVisibility)
        {
            NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { columnIds, newVisibility });
        }

        public void SendErrorOverlayParameters(PluginWeb_ErrorOverlayParams errorParams)
        {
            NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { errorParams });
        }

        /// <summary>
        /// Sends both enum values in this order, so the remote side receives the two kinds of
        /// property id in one call.
        /// </summary>
        public void ModelTypesGenerator(CustomPropertyId customPropertyIdEnum,
            CustomMappingPropertyId customMappingPropertyId)
        {
            NotifyRemote(MethodBase.GetCurrentMethod(), new object[] { customPropertyIdEnum, customMappingPropertyId });
        }
    }
}
