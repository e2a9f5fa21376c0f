namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModelComponent
    {
        /// <summary>
        /// Obtain the element from via Authoring Tool Id
        /// </summary>
        public string AuthoringToolId { get; set; }

        /// <summary>
        /// Obtain the element via GUID
        /// </summary>
        public string IfcGuid { get; set; }

        /// <summary>
        /// Obtain the element via its unique ID.
        /// </summary>
        public string UniqueId { get; set; }
    }
}
