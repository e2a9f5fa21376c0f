using System;
using System.Collections.Generic;

namespace TalbeZa.SharedCommands
{
    /// <summary>
    /// Commands the javascript has available for calling
    /// </summary>
    public class ProjectSelectorCommands : apu
    {
        /// <summary>
        /// The namespace used to register the command in JavaScript
        /// </summary>
        public override string CommandsNamespace { get { return "ProjectSelectorCommands"; } }

        /// <summary>
        /// The action used to notify the host about which project what been selected
        /// </summary>
        public Action<WebViewProject> SelectProjectAction;

        /// <summary>
        /// Command method for JavaScript to notify the host about project selections
        /// </summary>
        /// <param name="webViewProject">The WebViewProject that was selected</param>
        public void SelectProject(WebViewProject webViewProject)
        {
            SelectProjectAction(webViewProject);
        }

        /// <summary>
        /// Func that gets the projects used for display in the host
        /// </summary>
        public Func<List<WebViewProject>> GetProjectsAction;

        /// <summary>
        /// Command method for JavaScript to get the projects from host
        /// </summary>
        /// <returns>List of WebViewProject</returns>
        public List<WebViewProject> GetProjects()
        {
            return GetProjectsAction();
        }
    }
}
