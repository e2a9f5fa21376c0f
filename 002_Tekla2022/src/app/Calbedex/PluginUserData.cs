/*
 * Holds an optional latest project ID and an optional last-open time, both nullable.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class PluginUserData
    {
        public EntityId? LatestProjectID { get; set; }
        public DateTime? LastLogProjectOpen { get; set; }
    }
}
