/*
 * Forwards project listing and project selection to two delegates set by the owner. Both must be
 * assigned first, because invoking a null delegate throws NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace TalbeZa.Core.SharedCommands;

internal class ProjectSelectorCommands : CommandsBase {

    public Func<List<WebViewProject>> GetProjectsAction;
    public Action<WebViewProject> SelectProjectAction;
    public override string CommandsNamespace => nameof(ProjectSelectorCommands);


    public void SelectProject(WebViewProject webViewProject)
    {
        SelectProjectAction.Invoke(webViewProject);
    }
    
    public List<WebViewProject> GetProjects()
    {
        return GetProjectsAction.Invoke();
    }
    
}
