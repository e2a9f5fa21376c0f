/*
 * Converts a box API Project entity into the client IProject implementation. Ids are cast to
 * RPC_ID, site ids are narrowed with SafeLongToInt, and each CAD module is converted through
 * CadModuleMapper.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Build.Mappers.PririLor;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Shared;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class ProjectMapper
    {
        internal static IProject MapToInternal(this PluginsBoxApi.Entities.Project project)
        {
            if (project == null)
            {
                return null;
            }

            // Some names change on the way. IsStared becomes IsStarred, PhotoURL becomes PhotoUrl,
            // and HasBoxFolders becomes HasFolderAccess. A null Modules list stays null instead of
            // becoming empty.
            return new Project
            {
                Id = (RPC_ID) project.Id,
                Name = project.Name,
                PhotoUrl = project.PhotoURL,
                IsStarred = project.IsStared,
                IsBlocked = project.IsBlocked,
                IsMfaRequired = project.IsMFARequired,
                SiteRightId = project.SiteRightID.SafeLongToInt(),
                LastUsedByUser = project.LastUsedByUser,
                Modules = project.Modules?.ConvertAll(CadModuleMapper.MapToInternal),
                BoxFolderRequired = project.BoxFolderRequired,
                SiteId = project.SiteID.SafeLongToInt(),
                HasFolderAccess = project.HasBoxFolders
            };
        }
    }
}
