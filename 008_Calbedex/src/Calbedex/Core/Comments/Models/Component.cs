/*
 * Plain data pair of an IfcGuid string and a UniqueID string.
 */
namespace Calbedex.Plugins.Core.Comments.Models
{
    class Component
    {
        public string IfcGuid;
        public string UniqueID;
    }
}
