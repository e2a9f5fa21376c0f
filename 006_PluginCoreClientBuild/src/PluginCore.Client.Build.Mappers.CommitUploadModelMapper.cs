/*
 * Converts the client's commit upload model into the box API entity, copying the three feature
 * flags as they are.
 */
using PluginsBoxApi.Entities;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class CommitUploadModelMapper
    {
        internal static CommitUploadModel MapToBoxDto(this Models.CommitUploadModel model)
        {
            if (model == null)
            {
                return null;
            }

            return new CommitUploadModel
            {
                File = CommitUploadFileMapper.MapToBoxDto(model.File),
                OnlySurroundings = model.OnlySurroundings,
                EnableGridlines = model.EnableGridlines,
                EnableRooms = model.EnableRooms
            };
        }
    }
}
