/*
 * One file name to check in ValidateFileNamingTemplates, with a guid string and a target folder
 * id.
 */
namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class ValidateFileNameData
    {
        public string FileName { get; set; }
        public string Guid { get; set; }
        public long FolderId { get; set; }
    }
}
