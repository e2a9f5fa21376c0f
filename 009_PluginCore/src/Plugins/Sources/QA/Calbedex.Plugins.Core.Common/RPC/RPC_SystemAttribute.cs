/*
 * Describes one system attribute: where it applies, its layer field id, the names used for
 * matching and which room attribute type it is.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class RPC_SystemAttribute
    {
        public string TargetType;
        public int LayerFieldID;
        public string MatchName;
        public string ColumnName;
        public string Name;
        public RPC_SystemAttributeTypeEnum Type;
        public string MatchedAttributeName;
    }
}
