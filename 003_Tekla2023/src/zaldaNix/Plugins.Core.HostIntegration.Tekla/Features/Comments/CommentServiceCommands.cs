/*
 * Routes comment commands to two collaborators. Showing and creating box comments go to the host,
 * while file selection, model selection and reading the model go to the location picker.
 * BoxCommentAdd checks the picker first and creates nothing when CanCreate returns false. The same
 * host instance is given to the base constructor and also kept locally for the box comment calls.
 */
using Calbedex.Plugins.Core.Comments.Models;
using Calbedex.Plugins.Core.Comments.Models.Clash;
using Calbedex.Plugins.Core.Shared.Services;

namespace Calbedex.Plugins.Core.Comments
{
	[Commands]
	internal class CommentServiceCommands : AbstractServiceCommand, IBoxCommentView
    {
        private readonly CommentHost _host;
        internal ICommentLocationPicker CommentCommands;

        internal CommentServiceCommands(ICommentLocationPicker commands, CommentHost host)
            : base(host)
        {
            this.CommentCommands = commands;
            _host = host;
        }

        /// <summary>
        /// nameof yields the literal "CommentServiceCommands", so renaming the class also changes
        /// this namespace key.
        /// </summary>
        public override string CommandsNamespace => nameof(CommentServiceCommands);

        public void BoxCommentShow(LongId commentID)
		{
            _host.ShowBoxCommentById(commentID);
		}

        public void BoxCommentAdd() 
        {
            if (!this.CommentCommands.CanCreate())
                return;

            _host.CreateNewBoxComment();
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
