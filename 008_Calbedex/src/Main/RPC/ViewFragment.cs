/*
 * Plain data holder describing one file: file and sheet names, external IDs, geometry and bounding
 * text, upload time, package path and a main-file flag.
 */
using System;

namespace PluginCore.RPC
{
    public class ViewFragment
    {
        public string FileName { get; set; }
        public string ExternalID { get; set; }
        public string GeometrySelection { get; set; }
        public string BoundingVolume { get; set; }
        public DateTime UploadedDate { get; set; }
        public bool IsMainFile { get; set; }
        public string PackagePath { get; set; }
        public string SheetName { get; set; }
        public string DrawingExternalID { get; set; }
    }
}
