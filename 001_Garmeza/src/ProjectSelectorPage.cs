/*
 * Adapts a list of ExportJob models into a project picker. GetProjectsAction turns the jobs into
 * WebViewProject items, and SelectProjectAction maps a picked project back to its job for the
 * onSelected callback. GetStructure wraps the shared commands object in an ImportOptions entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeZa.Core.SharedCommands;

internal sealed class ProjectSelectorPage : IStructureProvider
{
	private readonly string baseUrl;

	private readonly ProjectSelectorCommands commands;

	public ProjectSelectorPage(Action<ExportJob> onSelected, List<ExportJob> models, string baseUrl)
	{
		this.baseUrl = baseUrl;
		this.commands = new ProjectSelectorCommands();
		// The delegate captures the list itself, so each call reflects the list's current
		// contents.
		this.commands.GetProjectsAction = delegate
		{
			return models.Select(delegate(ExportJob s)
			{
				return new WebViewProject
				{
					ID = (LongId)s.Revision,
					Name = s.Name,
					IsFavorited = s.GetIsEnabled(),
					PhotoURL = s.GetTitle(),
					IsBuild = (s.Items.Contains(Flag.Build) || s.Items.Contains(Flag.Construction))
				};
			}).ToList<WebViewProject>();
		};
		// Matches by revision. If nothing matches, onSelected receives FirstOrDefault's default
		// value. With duplicate revisions, the first job wins.
		this.commands.SelectProjectAction = delegate(WebViewProject s)
		{
			onSelected(models.FirstOrDefault((ExportJob w) => w.Revision == (long)s.ID));
		};
	}

	public ImportOptions GetStructure()
	{
		ImportOptions options = new ImportOptions();
		options.SetLevel(725);
		options.SetIndex(750);
		options.SetName(ResourceStrings.LookupString(-337353005));
		// Passing the string through Uri requires an absolute, well-formed address; otherwise the
		// Uri constructor throws UriFormatException.
		options.SetCode(new Uri(this.baseUrl + ResourceStrings.LookupString(-337354440)).ToString());
		Logger.LogDebug(ResourceStrings.LookupString(-337354466) + options.GetCode(), null);
		// Every call returns new options that share the one commands instance.
		options.SetItems(new List<ServiceCommands> { this.commands });
		return options;
	}
}
