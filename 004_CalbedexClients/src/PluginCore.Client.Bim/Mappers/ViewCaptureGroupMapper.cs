/*
 * Converts capture groups, an ID and a name, between the internal Models.ViewCaptureGroup and the
 * two generated ViewCaptureGroup types, aliased per client as CommitFlow and BimEntry. Both
 * generated types spell the key ID and the internal one Id. Otherwise the four methods copy the
 * same two fields and return null for null input. Because the mappings are symmetric, a group read
 * from one client can be written to the other through the internal model without losing either
 * field.
 */
using ViewCaptureGroupCommitFlow = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient.ViewCaptureGroup;
using ViewCaptureGroupBimEntry = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient.ViewCaptureGroup;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ViewCaptureGroupMapper
    {
        public static Models.ViewCaptureGroup MapToInternal(this ViewCaptureGroupCommitFlow viewCaptureGroup)
        {
            if (viewCaptureGroup == null)
            {
                return null;
            }

            return new Models.ViewCaptureGroup
            {
                Id = viewCaptureGroup.ID,
                Name = viewCaptureGroup.Name,
            };
        }

        /// <summary>
        /// Same two-field copy as above, for the CADClient type.
        /// </summary>
        public static Models.ViewCaptureGroup MapToInternal(this ViewCaptureGroupBimEntry viewCaptureGroup)
        {
            if (viewCaptureGroup == null)
            {
                return null;
            }

            return new Models.ViewCaptureGroup
            {
                Id = viewCaptureGroup.ID,
                Name = viewCaptureGroup.Name,
            };
        }

        public static ViewCaptureGroupCommitFlow MapToCommitFlow(this Models.ViewCaptureGroup viewCaptureGroup)
        {
            if (viewCaptureGroup == null)
            {
                return null;
            }

            return new ViewCaptureGroupCommitFlow
            {
                ID = viewCaptureGroup.Id,
                Name = viewCaptureGroup.Name
            };
        }

        public static ViewCaptureGroupBimEntry MapToBimEntry(this Models.ViewCaptureGroup viewCaptureGroup)
        {
            if (viewCaptureGroup == null)
            {
                return null;
            }

            return new ViewCaptureGroupBimEntry
            {
                ID = viewCaptureGroup.Id,
                Name = viewCaptureGroup.Name
            };
        }
    }
}
