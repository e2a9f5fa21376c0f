/*
 * Identifies one model element by authoring-tool ID, IFC GUID and unique ID, for the selection and
 * peeling lists.
 */
using System.Reflection;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public class BoxCommentLocationModelComponent
    {
        public string AuthoringToolId { get; set; }
        public string IfcGuid { get; set; }
        public string UniqueId { get; set; }
    }
}
