using System.Linq;
using Calbedex.Plugins.Core.Comments.Models;
using Calbedex.Plugins.Core.Shared.Services;
using Microsoft.Web.WebView2.Core;

namespace Calbedex.Plugins.Core.Comments
{
    /// <summary>
    /// Connects the window commands to the actual implementation.
    /// </summary>
    [CommandsAttribute]
    internal class CommentServiceCommands : AbstractServiceCommand, ICommentBox
    {
        #region Internal fields

        internal ICommentTarget CommentCommands;

        private readonly CommentsPluginBase _host;

        #endregion

        #region Internal constructor
       
        /// <summary>
        /// The primary constructor.
        /// </summary>
        /// <param name="commands">Actual implementation from the Core project</param>
        /// <param name="host">The host of the program. Provides base functionalities.</param>
        internal CommentServiceCommands(ICommentTarget commands, CommentsPluginBase host)
            : base(host)
        {
            this.CommentCommands = commands;
            this._host = host;
        }

        #endregion

        #region Protected properties

        public override string CommandsNamespace => "commentsCad";

        #endregion

        #region Public methods

        /// <summary>
        /// Shows the Box comment
        /// </summary>
        /// <param name="commentID"></param>
        public void BoxCommentShow(LongId commentID)
        {
            this._host.NavigateToComments(commentID);
        }

        /// <summary>
        /// Create a new Box comment
        /// </summary>
        public void BoxCommentAdd()
        {
            if (!this.CommentCommands.CanCreate())
                return;
            this._host.OpenCommentsPage();
        }

        /// <summary>
        /// Extract drawing id
        /// </summary>
        /// <param name="drawingId"></param>
        public void SelectFile(string drawingId)
        {
            this.CommentCommands.SelectFile(drawingId);
        }

        /// <summary>
        /// Extract Model info
        /// </summary>
        /// <param name="model"></param>
        public void SelectModel(BoxCommentLocationModel model)
        {
            this.CommentCommands.SelectModel(model);
        }

        /// <summary>
        /// Get model details
        /// </summary>
        /// <returns>BoxCommentLocationModel</returns>
        public BoxCommentLocationModel GetModel()
        {
            return this.CommentCommands.GetModel();
        }

        #endregion
    }
}
