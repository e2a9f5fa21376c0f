/*
 * Serves a project picker under WebViewProjectSelectorCommands. It forwards the project list and
 * the chosen project through delegates that must be assigned before use.
 */
using TalbeZa.Shared.Services;
using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
  public class ProjectSelectorCommands : CommandBase
  {

    public override string CommandsNamespace { get => "WebViewProjectSelectorCommands"; }
    public Func<List<WebViewProject>> GetProjectsAction;
    public Action<WebViewProject> SelectProjectAction;

    public void SelectProject(WebViewProject webViewProject) => SelectProjectAction(webViewProject);
    public List<WebViewProject> GetProjects() => GetProjectsAction();

  }
}
