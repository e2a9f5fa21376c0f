/*
 * Declares comment actions: show one by ID, add one, and refresh the parent on close.
 */
namespace PluginCore.Interfaces
{
	internal interface ICommentService
	{
		void BoxCommentShow(int commentId);

		void BoxCommentAdd();

		void NotifyParentRefreshOnClose();
	}
}
