/*
 * Exposes comment actions under a looked-up command namespace and routes each call to one of two
 * places: the comments host handles showing, creating and refresh notification, and the comment
 * command object handles permission checks and file, model and location handling. Both arrive
 * through the constructor and are used without null checks, so they must be supplied before any
 * command runs.
 */
#pragma warning disable CS1591

namespace PluginCore.Comments
{
    using System;
    using PluginCore.Interfaces;
    using PluginCore.RPC;
    using PluginCore.Shared.Services;

    internal class CommentServiceCommands : AbstractServiceCommand, ICommentService
    {
        internal PluginCore.Interfaces.ICommentsCommand CommentCommands;

        private readonly ICommentsHost _host;

        /// <summary>
        /// The host goes to the base class as well as being kept here, so both hold the same
        /// instance.
        /// </summary>
        internal CommentServiceCommands(PluginCore.Interfaces.ICommentsCommand commands, ICommentsHost host) : base(host)
        {
            this.CommentCommands = commands;
            this._host = host;
        }

        public override string CommandsNamespace
        {
            get
            {
                return StringTable.GetString(659983726);
            }
        }

        public void BoxCommentShow(int commentID)
        {
            this._host.ShowComment(commentID);
        }

        [Obsolete("Kept only for backwards compapility. Used in Revit 5.4, Navisworks 1.6, and Tekla 1.5 (and versions below)")]
        public void BoxCommentChangeProject()
        {
            LegacyCommentUtilities.SelectProject();
        }

        [Obsolete("Kept only for backwards compapility. Used in Revit 5.3.2 and Tekla 1.3 (and versions below)")]
        public void BoxCommentSelectProject(int projectID)
        {
        }

        public void BoxCommentAdd()
        {
            // When the command object reports that it cannot create, creation is skipped and no
            // error reaches the caller.
            if (this.CommentCommands.CanCreate())
            {
                this._host.CreateComment();
            }
        }

        public void NotifyParentRefreshOnClose()
        {
            this._host.NotifyParentRefreshOnClose();
        }

        public void SelectFile(string drawingId)
        {
            this.CommentCommands.SelectFile(drawingId);
        }

        public void SelectModel(BoxCommentLocationModel model)
        {
            this.CommentCommands.SelectModel(model);
        }

        public BoxCommentLocationModel GetModel()
        {
            return this.CommentCommands.GetModel();
        }
    }


}
#pragma warning restore CS1591
