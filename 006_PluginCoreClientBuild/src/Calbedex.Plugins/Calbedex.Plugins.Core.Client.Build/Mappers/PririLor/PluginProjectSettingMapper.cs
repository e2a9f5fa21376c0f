/*
 * Builds the internal project, a VelneTroCad exposed as IProject, from a PluginProjectSetting. A
 * null setting gives null. Scalar fields are copied directly. CAD rights and application types are
 * converted item by item through CadModuleMapper and ApplicationTypeMapper, and the field and box
 * levels go through their own MapToInternal extensions.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class PluginProjectSettingMapper
    {
        internal static IProject MapToInternal(this PluginProjectSetting projectSetting)
        {
            if (projectSetting == null)
            {
                return null;
            }

            // A missing ProjectID becomes RPC_ID 0 rather than null. A null CADRights or
            // ApplicationType list stays null, because the null-conditional skips ConvertAll, so
            // it does not become an empty list.
            return new VelneTroCad
            {
                Name = projectSetting.ProjectName,
                Id = projectSetting.ProjectID ?? (RPC_ID)0L,
                SiteRightId = projectSetting.SiteRightID,
                SiteId = projectSetting.SiteID,
                Modules = projectSetting.CADRights?.ConvertAll(CadModuleMapper.MapToInternal),
                ApplicationType = projectSetting.ApplicationType?.ConvertAll(ApplicationTypeMapper.MapToInternal),
                IsStarred = projectSetting.IsFavorited,
                PhotoUrl = projectSetting.PhotoURL,
                IsBlocked = projectSetting.IsBlocked,
                IsMfaRequired = projectSetting.MFARequired,
                FieldLevel = projectSetting.FieldLevel.MapToInternal(),
                BoxLevel = projectSetting.BoxLevel.MapToInternal(),
                HasFolderAccess = projectSetting.HasFolderAccess
            };
        }
    }
}
