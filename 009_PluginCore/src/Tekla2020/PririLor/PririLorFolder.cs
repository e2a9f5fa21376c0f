/*
 * Describes one folder by its ID, name, optional parent ID and write-permission flag. ParentID can
 * be null, while ID defaults to zero when it is not set.
 */
namespace PluginCore.RPC
{
    public class PririLorFolder
    {
        private int _folderId;

        private string _folderName;

        private int? _folderParentId;

        private bool _HasWritePermission;

        public int ID { get => _folderId; set => _folderId = value; }
        public string Name { get => _folderName; set => _folderName = value; }
        public int? ParentID { get => _folderParentId; set => _folderParentId = value; }
        public bool HasWritePermission { get => _HasWritePermission; set => _HasWritePermission = value; }
    }
}
