/*
 * Lists and selects projects under the "projectselector" namespace by forwarding each call to a
 * delegate the owner must assign first; calling with a delegate left unassigned throws
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.Core.SharedCommands
{
    internal class ProjectSelectorCommands:ServiceCommands
    {
        public Func<List<WebViewProject>> GetProjectsAction;
        public Action<WebViewProject> SelectProjectAction;
        public override string CommandsNamespace => "projectselector";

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
