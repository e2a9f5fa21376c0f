namespace PluginCore.Interfaces
{
    interface ICommentService
    {
        /// <summary>
        /// Used to show selected comment in main comment list
        /// </summary>
        /// <param name="commentId"></param>
        void BoxCommentShow(int commentId);

        /// <summary>
        /// Used to create a new comment
        /// </summary>
        void BoxCommentAdd();

        /// <summary>
        /// When parent is for instance clash detection list refresh in background
        /// </summary>
        void NotifyParentRefreshOnClose();
    }
}
