/*
 * Plain RPC data object naming one model component by IfcGuid and UniqueID, plus an optional
 * AuthoringToolID that stays null unless set.
 */
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Model
    /// </summary>
    public class BoxCommentLocationModelComponent
    {
        [DataMember(IsRequired = false)]
        public string AuthoringToolID { get; set; } = null;

        public string IfcGuid { get; set; }
        public string UniqueID { get; set; }
    }
}
