/*
 * Project picker commands that forward to owner-assigned delegates. GetProjects returns whatever
 * the provider delegate yields, and SelectProject hands the chosen project to the selection
 * delegate. Both delegates must be set before use.
 */
namespace TalbeZa.SharedCommands
{
    using System;
    using System.Collections.Generic;

    public class ProjectSelectorCommands : ServiceCommands
    {

        public Func<List<WebViewProject>> GetProjectsAction;

        public Action<WebViewProject> SelectProjectAction;

        public override string CommandsNamespace
        {
            get
            {
                return StringTable.GetString(659994334);
            }
        }

        public void SelectProject(WebViewProject webViewProject)
        {
            this.SelectProjectAction.Invoke(webViewProject);
        }

        public List<WebViewProject> GetProjects()
        {
            return this.GetProjectsAction.Invoke();
        }
    }
}
