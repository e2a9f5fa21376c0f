/*
 * Converts a generated-client column description into the internal BoxPropertyColumn, returning
 * null for a null column.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxPropertyColumnMapper
    {
        internal static BoxPropertyColumn MapToInternal(this PririLorColumn column)
        {
            if (column == null)
                return null;

            // Name, id and width are copied directly, while Types and ValueType each go through
            // the MapToInternal extension chosen by their own type.
            return new BoxPropertyColumn
            {
                Name = column.Name,
                PropertyDefinitionMasterId = column.PropertyDefinitionMasterID,
                ColumnWidth = column.ColumnWidth,
                Types = column.Types.MapToInternal(),
                ValueType = column.ValueType.MapToInternal()
            };
        }
    }
}
