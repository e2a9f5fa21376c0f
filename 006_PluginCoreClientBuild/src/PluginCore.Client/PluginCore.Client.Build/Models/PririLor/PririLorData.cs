/*
 * Box data backed by a column list, property definitions and existing files, exposed through
 * IBoxData.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Shared.RPC;
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class PririLorData : IBoxData
    {
        public List<BoxPropertyColumn> Columns { get; set; }
        public List<IBoxPropertyDefinition> Properties { get; set; }
        public List<PririLorFile> ExistingFiles { get; set; }

        public List<IBoxPropertyDefinition> GetPropertyDefinitions()
        {
            return Properties;
        }

        public int GetColumnWidthForPropertyId(RPC_ID propertyId)
        {
            BoxPropertyColumn propertyColumn = Columns?.FirstOrDefault(column => column.PropertyDefinitionMasterId == propertyId);
            // Yields -1 when Columns is null or no column has the given ID, so -1 means no width
            // was found.
            return propertyColumn?.ColumnWidth ?? -1;
        }

        public bool GetStatusRequired()
        {
            // Status counts as required when any existing file requires a status code.
            // ExistingFiles must not be null, and an empty list gives false.
            return ExistingFiles.Any(file => file.StatusCodeRequired);
        }

        public List<IBoxFile> GetExistingFiles()
        {
            return ExistingFiles.Cast<IBoxFile>().ToList();
        }
    }
}
