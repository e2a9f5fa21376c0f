namespace PluginCore.RPC
{
    public class ViewRoom
    {
        public string Name { get; set; }

        /// <summary>
        /// Unique ID - for FM Access = RoomID, for Tekla = guid
        /// </summary>
        public string UniqueID { get; set; }
    }
}
