/*
 * Maps an IFC GUID to a colour held as a string.
 */
using System.Windows.Markup;

namespace PluginCore.RPC.Models
{
    public class Coloring
    {
        public string IfcGuid;
        public string Color;
    }
}
