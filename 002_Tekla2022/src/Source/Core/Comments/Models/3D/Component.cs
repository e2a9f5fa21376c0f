/*
 * Holds two string identifiers for one component, UniqueID and IfcGuid, with no logic.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    internal class Component
    {
        public string UniqueID;
        public string IfcGuid;
    }
}
