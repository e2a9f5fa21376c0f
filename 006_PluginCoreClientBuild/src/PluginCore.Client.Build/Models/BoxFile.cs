/*
 * Describes one file from the service with its master id, external id, folder, name, version, path
 * and metadata values; GetProperties returns the Metadata list itself, not a new list.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class BoxFile : IBoxFile
    {
        public RPC_ID? MasterId { get; set; }
        public string ExternalId { get; set; }
        public long? FolderId { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Path { get; set; }
        public List<IBoxPropertyValue> Metadata { get; set; }

        public List<IBoxPropertyValue> GetProperties() => Metadata;

        public string GetExistingFileName() => Name;
    }
}
