namespace Calbedex.Plugins.Core.RPC
{
    using System;

    public class PluginUserData
    {
        /// <summary>
        /// Gets or Sets LatestProjectID
        /// </summary>
        public long? LatestProjectID { get; set; }

        /// <summary>
        /// Gets or Sets LastLogProjectOpen
        /// </summary>
        public DateTime? LastLogProjectOpen { get; set; }
    }
}
