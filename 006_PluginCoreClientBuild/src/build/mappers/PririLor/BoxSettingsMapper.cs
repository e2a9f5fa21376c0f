/*
 * Builds internal box settings from either of two service responses: the generated client's
 * settings type or GetBoxSettingsResponse. Both results are exposed through IBoxSettings, and null
 * input gives null.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Shared.RPC;
using PluginsBoxApi.Entities;
using System.Linq;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxSettingsMapper
    {
        /// <summary>
        /// The parameter type is fully qualified because the returned
        /// Models.PririLor.PririLorSettings has the same simple name. All eight fields are copied,
        /// and UploadAllHidden is read from the source member UploadAllHiddden.
        /// </summary>
        internal static IBoxSettings MapToInternal(this GeneratedClients.PririLorServiceClient.PririLorSettings boxSettings)
        {
            if (boxSettings == null)
                return null;

            return new Models.PririLor.PririLorSettings
            {
                ProjectId = boxSettings.ProjectID,
                AllowedDrawingExtension = boxSettings.AllowedDrawingExtension,
                AllowedModelExtension = boxSettings.AllowedModelExtension,
                BoxUploadRequired = boxSettings.BoxUploadRequired,
                HasBoxPage = boxSettings.HasBoxPage,
                ShowPackages = boxSettings.ShowPackages,
                ShowUploadLogTextBox = boxSettings.ShowUploadLogTextBox,
                UploadAllHidden = boxSettings.UploadAllHiddden
            };
        }

        internal static IBoxSettings MapToInternal(this GetBoxSettingsResponse boxSettings)
        {
            if (boxSettings == null )
                return null;

            // This shape yields a BoxSettings without ShowPackages or ShowUploadLogTextBox and
            // casts ProjectID to RPC_ID. It copies both extension collections into new lists with
            // ToList, which throws if either source is null.
            return new BoxSettings
            {
                ProjectId = (RPC_ID)boxSettings.ProjectID,
                AllowedDrawingExtension = boxSettings.AllowedDrawingExtension.ToList(),
                AllowedModelExtension = boxSettings.AllowedModelExtension.ToList(),
                BoxUploadRequired = boxSettings.BoxUploadRequired,
                HasBoxPage = boxSettings.HasBoxPage,
                UploadAllHidden = boxSettings.UploadAllHiddden
            };
        }
    }
}
