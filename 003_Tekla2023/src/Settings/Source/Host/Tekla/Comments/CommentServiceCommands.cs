/*
 * Exposes comment service commands under the fixed namespace name "CommentServiceCommands". Calls
 * that act on comments go to the ft host, and calls that select files or models go to the
 * ICommentsCommand given at construction. Most members forward a single call and keep no state
 * beyond these two references. BoxCommentAdd first asks the commands whether creation is allowed.
 */
using PluginCore.Interfaces;
using PluginCore.RPC;
using PluginCore.Shared.Services;
using System;

namespace PluginCore.Comments
{
    /// <summary>
    /// The class handles the procedure of viewing box comments
    /// </summary>
    internal class CommentServiceCommands : AbstractServiceCommand, ICommentService
    {
        private readonly ft _host;

        internal ICommentsCommand CommentCommands;

        /// <summary> A command to view box comments </summary>
        internal CommentServiceCommands(ICommentsCommand commands, ft host) : base(host)
        {
            CommentCommands = commands;
            _host = host;
        }

        public override string CommandsNamespace { get { return "CommentServiceCommands"; } }

        public void BoxCommentShow(int commentID)
        {
            _host.chu(commentID);
        }

        [Obsolete("Kept only for backwards compapility. Used in Revit 5.4, Navisworks 1.6, and Tekla 1.5 (and versions below)")]
        public void BoxCommentChangeProject()
        {
            akj.ivl();
        }

        [Obsolete("Kept only for backwards compapility. Used in Revit 5.3.2 and Tekla 1.3 (and versions below)")]
        public void BoxCommentSelectProject(int projectID)
        {
            // Do Nothing
        }

        public void BoxCommentAdd()
        {
            // When creation is not allowed, the call returns silently, with no message and no call
            // to the host.
            if (!CommentCommands.CanCreate())
            {
                return;
            }
            _host.chw();
        }

        public void NotifyParentRefreshOnClose()
        {
            _host.chv();
        }

        public void SelectFile(string drawingId)
        {
            CommentCommands.SelectFile(drawingId);
        }

        public void SelectModel(BoxCommentLocationModel model)
        {
            CommentCommands.SelectModel(model);
        }

        public BoxCommentLocationModel? GetModel()
        {
            return CommentCommands.GetModel();
        }
    }
}
