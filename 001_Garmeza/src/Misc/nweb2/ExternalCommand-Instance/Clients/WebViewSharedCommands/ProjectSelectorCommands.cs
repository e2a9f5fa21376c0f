/*
 * Lets a caller list projects and pick one by passing both commands to delegates the owner
 * assigns; neither is checked, so an unassigned one throws NullReferenceException.
 */
using PluginCore.Shared.Services;
using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
    public class ProjectSelectorCommands : BaseServiceCommand
    {
        public Func<List<WebViewProject>> GetProjectsAction;
        public Action<WebViewProject> SelectProjectAction;
        public override string CommandsNamespace => nameof(ProjectSelectorCommands);

        public void SelectProject(WebViewProject webViewProject)
        {
            SelectProjectAction(webViewProject);
        }

        public List<WebViewProject> GetProjects()
        {
            return GetProjectsAction();
        }
    }
}
