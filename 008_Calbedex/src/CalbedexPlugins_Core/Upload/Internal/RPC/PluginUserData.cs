/*
 * Carries two optional values about a user's recent project activity; both are nullable, so null
 * marks a value that was never set, and the properties add no logic beyond storing them.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class PluginUserData
    {
        private EntityId? latestProjectId;
        private DateTime? lastLogProjectOpen;

        /// <summary>
        /// The LatestProjectID
        /// </summary>
        public EntityId? LatestProjectID
        {
            get { return this.latestProjectId; }
            set { this.latestProjectId = value; }
        }

        /// <summary>
        /// The LastLogProjectOpen
        /// </summary>
        public DateTime? LastLogProjectOpen
        {
            get { return this.lastLogProjectOpen; }
            set { this.lastLogProjectOpen = value; }
        }
    }
}
