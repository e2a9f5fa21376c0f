/*
 * Exposes comment actions under the WebViewBoxCommentCommands namespace. Each action goes either
 * to the comment host, which shows a discussion, creates a comment or refreshes the parent, or to
 * the comments command object, which selects files and models and returns the current model.
 * Adding a comment first asks the command object whether creation is allowed and does nothing if
 * it is not.
 */
using PluginCore.Interfaces;
using PluginCore.RPC;
using PluginCore.Shared.Services;
using System;

namespace PluginCore.Comments
{
  internal class CommentServiceCommands : AbstractServiceCommand, ICommentService
  {
    internal ICommentsCommand CommentCommands;
    private readonly ICommentHost _host;

    /// <summary>
    /// The host is also handed to the base as IServiceHost, so it must implement that interface as
    /// well, or the cast throws InvalidCastException.
    /// </summary>
    internal CommentServiceCommands(ICommentsCommand commands, ICommentHost host) : base((IServiceHost)host) {
      CommentCommands = commands;
      _host = host;
    }

    public override string CommandsNamespace { get => "WebViewBoxCommentCommands"; }

    public void BoxCommentShow(int commentID) => _host.showDiscussion(commentID);

    [Obsolete("Kept only for backwards compapility. Used in Revit 5.4, Navisworks 1.6, and Tekla 1.5 (and versions below)")]
    public void BoxCommentChangeProject() => LegacyCommentUtilities.SelectProject();
    [Obsolete("Kept only for backwards compapility. Used in Revit 5.3.2 and Tekla 1.3 (and versions below)")]
    public void BoxCommentSelectProject(int projectID) { }

    public void BoxCommentAdd()
    {
      if (!CommentCommands.CanCreate()) return;
      _host.createComment();
    }

    public void NotifyParentRefreshOnClose() => _host.refreshParent();

    public void SelectFile(string drawingId) => CommentCommands.SelectFile(drawingId);

    public void SelectModel(BoxCommentLocationModel model) => CommentCommands.SelectModel(model);

    public BoxCommentLocationModel GetModel() => CommentCommands.GetModel();
  }

}
