/*
 * Holds a nullable project identifier and a nullable DateTime, so null can stand for no value yet.
 * Both properties pass straight through to their fields.
 */
using System;

namespace Calbedex.Plugins.Core.RPC
{
    public class PluginUserData
    {
        public EntityId? LatestProjectID
        {
            get
            {
                return this.latestProjectId;
            }
            set
            {
                this.latestProjectId = value;
            }
        }

        /// <summary>
        /// The DateTime's Kind is kept exactly as the caller assigns it.
        /// </summary>
        public DateTime? LastLogProjectOpen
        {
            get
            {
                return this.lastLogProjectOpen;
            }
            set
            {
                this.lastLogProjectOpen = value;
            }
        }

        private EntityId? latestProjectId;

        private DateTime? lastLogProjectOpen;
    }
}
