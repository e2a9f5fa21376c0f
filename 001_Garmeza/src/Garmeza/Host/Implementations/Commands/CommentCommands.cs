/*
 * Exposes comment actions as RPC commands. CommentServiceCommands sends showing a comment, opening
 * the add dialog and the refresh-on-close notice to the comments host, and sends file and model
 * selection to the injected commands object. CommentClientService only supplies its namespace.
 */
using PluginCore.Shared.Services;
using PluginCore.RPC;

namespace PluginCore.Comments
{
    internal class CommentClientService : BaseClientService
    {
        /// <summary>
        /// nameof yields the class name, so renaming the class changes the namespace string both
        /// sides must agree on.
        /// </summary>
        public override string ClientServiceNamespace => nameof(CommentClientService);
    }

    internal class CommentServiceCommands : AbstractServiceCommand, PluginCore.Interfaces.ICommentService
    {
        private readonly PluginCore.Comments.CommentsHost _host;

        internal PluginCore.Interfaces.ICommentsCommand CommentCommands;

        /// <summary>
        /// The host goes both to the base constructor and to _host. The commands object is stored
        /// without a check, so a null one fails only when a forwarding method runs.
        /// </summary>
        internal CommentServiceCommands(PluginCore.Interfaces.ICommentsCommand commands, PluginCore.Comments.CommentsHost host) : base(host)
        {
            CommentCommands = commands;
            _host = host;
        }

        public override string CommandsNamespace => nameof(CommentServiceCommands);

        public void BoxCommentShow(int commentID)
        {
            _host.ShowComment(commentID);
        }

        [System.Obsolete("Kept only for backwards compapility. Used in Revit 5.4, Navisworks 1.6, and Tekla 1.5 (and versions below)")]
        public void BoxCommentChangeProject()
        {
            throw new System.NotSupportedException();
        }

        [System.Obsolete("Kept only for backwards compapility. Used in Revit 5.3.2 and Tekla 1.3 (and versions below)")]
        public void BoxCommentSelectProject(int projectID)
        {
        }

        public void BoxCommentAdd()
        {
            // When CanCreate returns false the call just returns, with no dialog and no error for
            // the caller.
            if (!CommentCommands.CanCreate()) { return; }

            _host.ShowDialog();
        }

        public void NotifyParentRefreshOnClose()
        {
            _host.NotifyParentRefreshOnClose();
        }

        public void SelectFile(string drawingId)
        {
            CommentCommands.SelectFile(drawingId);
        }

        public void SelectModel(BoxCommentLocationModel model)
        {
            CommentCommands.SelectModel(model);
        }

        public BoxCommentLocationModel GetModel()
        {
            return this.CommentCommands.GetModel();
        }
    }
}
