/*
 * Comment target that selects a file or location model, returns the current model and a screenshot
 * string, and reports whether a comment can be created.
 */
using System.Web;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Comments.Models;

public interface ICommentTarget
{
	void SelectFile(string fileId);
	void SelectModel(BoxCommentLocationModel model);
	BoxCommentLocationModel GetModel();
	string GetScreenShot();
	bool CanCreate();
}
