/*
 * Per-user data: the latest project ID and the time of the last logged project open.
 */
using Calbedex.Shared.RPC;
using System;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class PluginUserData
    {
        public RPC_ID? LatestProjectId { get; set; }
        public DateTime? LastLogProjectOpen { get; set; }
    }
}
