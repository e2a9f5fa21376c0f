/*
 * Holds the upload data returned for a building base: whether a status is required, the metadata
 * definitions and a list of files, all exposed through the IBoxData getters.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class BoxData : IBoxData
    {
        public bool StatusRequired { get; set; }
        public List<IBoxPropertyDefinition> MetadataDefinitions { get; set; }
        public List<BoxFile> Files { get; set; }

        public List<IBoxPropertyDefinition> GetPropertyDefinitions() => MetadataDefinitions;

        /// <summary>
        /// Returns the ColumnWidth of the first definition whose id equals propertyId. It returns
        /// -1 when no definition matches or when the match is not a BoxMetadataDefinition, and a
        /// null MetadataDefinitions throws.
        /// </summary>
        public int GetColumnWidthForPropertyId(RPC_ID propertyId)
        {
            var definition = MetadataDefinitions.FirstOrDefault((definition) => definition.GetPropertyId() == propertyId) as BoxMetadataDefinition;
            return definition?.ColumnWidth ?? -1;
        }

        public bool GetStatusRequired() => StatusRequired;

        public List<IBoxFile> GetExistingFiles() => Files.Cast<IBoxFile>().ToList();
    }
}
