/*
 * Bundles a file name, a GUID string and a 64-bit folder ID, with no logic.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class ValidateFileNameData
    {
        public string FileName { get; set; }
        public string GUID { get; set; }
        public Int64 FolderID { get; set; }
    }
}
