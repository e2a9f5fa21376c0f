/*
 * Describes one folder: its ID, name, optional parent ID and whether writing is allowed, each as a
 * get/set property over a private field.
 */
namespace PluginCore.RPC
{
    public class PririLorFolder
    {
        private int id = 0;
        private string name = "";
        private int? parentID = null;
        /// <summary>
        /// Defaults to false, so write access must be set explicitly.
        /// </summary>
        private bool hasWritePermission = false;
        public int ID { get => this.id; set => this.id = value; }
        public string Name { get => this.name; set => this.name = value; }
        public int? ParentID { get => this.parentID; set => this.parentID = value; }
        public bool HasWritePermission { get => this.hasWritePermission; set => this.hasWritePermission = value; }
    }
}
