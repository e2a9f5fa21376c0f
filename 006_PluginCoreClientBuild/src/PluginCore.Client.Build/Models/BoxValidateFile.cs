/*
 * One file sent to ValidateFiles, which maps each entry through BoxValidateFileMapper; ModelFile
 * marks whether the entry is a model file.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class BoxValidateFile
    {
        public int BuildingModelId { get; set; }
        public long FolderId { get; set; }
        public string Name { get; set; }
        public bool ModelFile { get; set; }
        public List<BoxFileMetadataValue> Metadata { get; set; }
    }
}
