/*
 * The errors and warnings reported for one file, keyed by its building model id.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class FileValidationResult
    {
        public int BuildingModelId { get; set; }
        public List<string> Errors { get; set; }
        public List<string> Warnings { get; set; }
    }
}
