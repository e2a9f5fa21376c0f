/*
 * Describes one folder: its ID, name, optional parent ID and a write-permission flag, all as plain
 * field-backed properties.
 */
namespace PluginCore.RPC
{
    public class PririLorFolder
    {
        private int id;
        private string name;
        private int? parentID;
        private bool hasWritePermission;

        public int ID 
        {
            get => id;
            set => id = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Nullable, so a folder can have no parent; nothing here checks that a given value matches
        /// another folder's ID.
        /// </summary>
        public int? ParentID
        {
            get => parentID;
            set => parentID = value;
        }

        public bool HasWritePermission
        {
            get => hasWritePermission;
            set => hasWritePermission = value;
        }
    }
}
