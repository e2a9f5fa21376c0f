/*
 * Holds one system attribute record as a plain mutable bag: each property reads and writes its own
 * backing field with no checks, so the values are only as consistent as the code that fills them.
 */
using Calbedex.Plugins.Core.RPC;
namespace PluginCore.JALVERA
{
    public class JALVERA_SystemAttribute
    {
        #region Private Variables
        private string mTargetType;
        private int mLayerFieldID;
        private string mMatchName;
        private string mColumnName;
        private string mName;
        /// <summary>
        /// Until it is set, this field holds the enum's zero value, as any unassigned enum field
        /// does.
        /// </summary>
        private RPC_SystemAttributeTypeEnum mType;
        private string mMatchedAttributeName;
        #endregion
        #region Public Proeprties
        public string TargetType { get => mTargetType; set => mTargetType = value; }
        public int LayerFieldID { get => mLayerFieldID; set => mLayerFieldID = value; }
        public string MatchName { get => mMatchName; set => mMatchName = value; }
        public string ColumnName { get => mColumnName; set => mColumnName = value; }
        public string Name { get => mName; set => mName = value; }
        public RPC_SystemAttributeTypeEnum Type { get => mType; set => mType = value; }
        public string MatchedAttributeName { get => mMatchedAttributeName; set => mMatchedAttributeName = value; }
        #endregion
    }

}
