/*
 * Exposes comment commands by forwarding each call either to the host, which opens comment dialogs
 * and passes on the refresh-on-close notice, or to the comment command object, which handles file
 * and model selection. The constructor casts the host to IServiceHost for the base class, so a
 * non-null host that lacks that interface makes construction throw. Two obsolete entry points
 * remain; one delegates to a compatibility helper and the other does nothing.
 */
using System;
using PluginCore.Shared.Services;
using PluginCore.Interfaces;
using PluginCore.RPC;

namespace PluginCore.Comments
{
    internal class CommentServiceCommands : AbstractServiceCommand, ICommentService
    {
        private readonly ICommentHost _host;
        /// <summary>
        /// Set once in the constructor; it is not readonly, so code in the same assembly can still
        /// replace it.
        /// </summary>
        internal ICommentsCommand CommentCommands;

        internal CommentServiceCommands(ICommentsCommand commands, ICommentHost host)
            : base((IServiceHost)host)
        {
            this.CommentCommands = commands;
            this._host = host;
        }

        public override string CommandsNamespace => "CommentServiceCommands";

        public void BoxCommentShow(int commentID)
        {
            this._host.ShowCommentDialog(commentID);
        }

        [Obsolete("Kept only for backwards compapility. Used in Revit 5.4, Navisworks 1.6, and Tekla 1.5 (and versions below)")]
        public void BoxCommentChangeProject()
        {
            CommentCompatibility.BoxCommentChangeProject();
        }

        [Obsolete("Kept only for backwards compapility. Used in Revit 5.3.2 and Tekla 1.3 (and versions below)")]
        public void BoxCommentSelectProject(int projectID)
        {
        }

        public void BoxCommentAdd()
        {
            // When creation is not allowed the method just returns, so no dialog opens and the
            // caller gets no error.
            if (!this.CommentCommands.CanCreate()) 
                return;

            _host.ShowNewCommentDialog();
        }

        public void NotifyParentRefreshOnClose()
        {
            _host.NotifyParentRefreshOnCommentDialogClose();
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
            return CommentCommands.GetModel();
        }
    }
}
