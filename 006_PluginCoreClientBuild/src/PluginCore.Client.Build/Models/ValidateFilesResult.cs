/*
 * The result of ValidateFiles: one overall error text plus a result for each file.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class ValidateFilesResult
    {
        public string OverallError { get; set; }
        public List<FileValidationResult> FileValidationResults { get; set; }
    }
}
