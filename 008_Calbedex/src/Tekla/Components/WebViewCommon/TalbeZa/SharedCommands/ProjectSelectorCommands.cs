/*
 * Project-selector commands under the "projectselector" namespace; GetProjects and SelectProject
 * only invoke the delegates the host assigns, and those must be set before either method is
 * called.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
    public class ProjectSelectorCommands : CommandBase
    {
        public override string CommandsNamespace 
            => "projectselector";

        public Func<List<WebViewProject>> GetProjectsAction;
        public Action<WebViewProject> SelectProjectAction;
    
        /// <summary>
        /// Selects a project for interaction. 
        /// </summary>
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
