/*
 * Carries a room's name and unique ID as plain settable strings without validation.
 */
namespace PluginCore.RPC
{
    public class ViewRoom
    {
        private string _name;
        private string _uniqueID;

        /// <summary>
        /// Both values stay null until assigned.
        /// </summary>
        public string Name { get => _name; set => _name = value; }
        public string UniqueID { get => _uniqueID; set => _uniqueID = value; }
    }
}
