namespace PluginCore.RPC
{
    public enum BoxCommentResponsibleEnum
    {
        /// <summary>
        /// Comment is not specified on      BOX specific content
        /// </summary>
        Global = 0,
        /// <summary>
        /// Comment, request is belonging to a specific request
        /// </summary>
        Request = 1,

        /// <summary>
        /// A comment channel can exist standalone. In addition to its own comment types. 
        /// </summary>
        CommunicationChannel = 2,

        /// <summary>
        /// A package of documents that need to get a full review from multiple users. ReviewID is refering to the review. RequestID is refering to the job that it will belong to.
        /// </summary>
        ReviewPackage = 3,
    }
}
