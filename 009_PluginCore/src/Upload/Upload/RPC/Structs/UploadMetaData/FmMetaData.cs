using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Meta data definition for FM module import
    /// </summary>
    public class FmMetaData
    {
        /// <summary>
        /// Do we commit changes (FALSE = Test run before actually upload)
        /// </summary>
        public bool SubmitChanges;
        /// <summary>
        /// Do we manual import based on room mapping
        /// </summary>
        public bool ManualFmImport;
        /// <summary>
        /// Do we update FM areas when importing
        /// </summary>
        public bool UpdateAreas;
        /// <summary>
        /// Building Base ID to expected target
        /// </summary>
        public int BuildingBaseId;
        /// <summary>
        /// All ROOM MAPPINGS METAS
        /// </summary>
        public List<RevitFmRoomMapping> RoomMappings;
        /// <summary>
        /// Available Level mappings
        /// </summary>
        public List<RoomLevelMapping> RoomLevelMappings;
    }
}
