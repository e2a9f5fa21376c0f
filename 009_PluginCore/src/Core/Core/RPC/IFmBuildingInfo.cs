using System;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Format for gettings simple lists of FM information done by the plugin
    /// </summary>
    public class FmBuildingInfo
    {
        /// <summary>
        ///  Location name, i.e. Denmark
        /// </summary>
        public System.String Location;
        /// <summary>
        /// Estate
        /// </summary>
        public System.String Estate;
        /// <summary>
        /// room name
        /// </summary>
        public System.String Name;
        /// <summary>
        /// address of room
        /// </summary>
        public System.String Address;
        /// <summary>
        /// Masterdata Record ID for this room
        /// </summary>
        public int MasterId;
        /// <summary>
        /// Optional designated BuildingBaseId to lock to when importing into FM
        /// </summary>
        public Nullable<int> BimBuildingBaseId;
    }
}
