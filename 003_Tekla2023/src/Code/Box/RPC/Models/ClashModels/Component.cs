/*
 * Identifies an element both by IFC GUID and by a separate unique id.
 */
using System.ComponentModel;
using System.Windows.Markup;

namespace PluginCore.RPC.Models
{
    public class Component
    {
        public string IfcGuid;
        public string UniqueID;
    }
}
