/*
 * Moves the Id and upload date of a not-yet-committed model between the CadPluginsClient type,
 * aliased as UncommittedModelInfoCommitFlow, and the internal model. Both directions return null
 * for null input, which lets callers invoke them as extension methods on a null reference without
 * a guard.
 */
using UncommittedModelInfoCommitFlow = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient.UncommittedModelInfo;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class UncommittedModelInfoMapper
    {
        public static Models.UncommittedModelInfo MapToInternal(this UncommittedModelInfoCommitFlow uncommittedModelInfo)
        {
            if (uncommittedModelInfo == null)
            {
                return null;
            }

            return new Models.UncommittedModelInfo
            {
                Id = uncommittedModelInfo.Id,
                UploadedDate = uncommittedModelInfo.UploadedDate,
            };
        }

        public static UncommittedModelInfoCommitFlow MapToCommitFlow(this Models.UncommittedModelInfo uncommittedModelInfo)
        {
            if (uncommittedModelInfo == null)
            {
                return null;
            }

            return new UncommittedModelInfoCommitFlow
            {
                Id = uncommittedModelInfo.Id,
                UploadedDate = uncommittedModelInfo.UploadedDate,
            };
        }
    }
}
