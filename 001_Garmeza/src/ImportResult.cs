/*
 * Holds one snapshot of the data read from a DataGateway, built only through Create, which calls
 * each gateway getter once and stores the result. The setters are private, so callers cannot
 * replace a collection, but the getters return the stored lists themselves, so changes made to
 * them are seen by every holder. With a null gateway, Create returns the field initializers: empty
 * lists and a null source. The Find methods scan the stored documents or groups in a straight line
 * by Guid.
 */
using Calbedex.Plugins.Core.Shared.Models;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class ImportResult
{
	private string source;

	/// <summary>
	/// The initializers exist for the null-gateway case; Create otherwise replaces each list with
	/// whatever the gateway returns.
	/// </summary>
	private List<Layer> rows = new List<Layer>();

	private List<ReportSection> groups = new List<ReportSection>();

	private List<PluginPlacement> attachments = new List<PluginPlacement>();

	private List<ProjectSection> documents = new List<ProjectSection>();

	private List<Tuple<ValidationFailure, ProjectSection>> failures = new List<Tuple<ValidationFailure, ProjectSection>>();

	private List<PluginFlags> warnings = new List<PluginFlags>();

	private List<PluginData2> links = new List<PluginData2>();

	private ImportResult()
	{
	}

	internal static ImportResult Create(DataGateway gateway)
	{
		ImportResult result = new ImportResult();
		if (gateway == null)
		{
			return result;
		}
		List<Tuple<ValidationFailure, ProjectSection>> failureList;
		// GetValidSections fills failureList through its out parameter, so documents and failures
		// must both be stored before the debug line reads their counts.
		result.SetDocuments(gateway.GetValidSections(out failureList));
		result.SetFailures(failureList);
		Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337316820), result.GetDocuments().Count, failureList.Count), null);
		result.SetGroups(gateway.GetReportSections());
		Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337316741), result.GetGroups().Count), null);
		result.SetAttachments(gateway.GetPlacements());
		Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337316767), result.GetAttachments().Count), null);
		result.SetWarnings(gateway.GetPluginFlags());
		Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337316789), result.GetWarnings().Count), null);
		result.SetLinks(gateway.GetPluginData());
		result.SetSource(gateway.ResolveValue());
		result.SetRows(gateway.GetLayers());
		return result;
	}

	public List<Layer> GetRows()
	{
		return rows;
	}

	private void SetRows(List<Layer> value)
	{
		rows = value;
	}

	public List<ReportSection> GetGroups()
	{
		return groups;
	}

	private void SetGroups(List<ReportSection> value)
	{
		groups = value;
	}

	public List<PluginPlacement> GetAttachments()
	{
		return attachments;
	}

	private void SetAttachments(List<PluginPlacement> value)
	{
		attachments = value;
	}

	public List<ProjectSection> GetDocuments()
	{
		return documents;
	}

	private void SetDocuments(List<ProjectSection> value)
	{
		documents = value;
	}

	public List<Tuple<ValidationFailure, ProjectSection>> GetFailures()
	{
		return failures;
	}

	private void SetFailures(List<Tuple<ValidationFailure, ProjectSection>> value)
	{
		failures = value;
	}

	public List<PluginFlags> GetWarnings()
	{
		return warnings;
	}

	private void SetWarnings(List<PluginFlags> value)
	{
		warnings = value;
	}

	public List<PluginData2> GetLinks()
	{
		return links;
	}

	private void SetLinks(List<PluginData2> value)
	{
		links = value;
	}

	public string GetSource()
	{
		return source;
	}

	private void SetSource(string value)
	{
		source = value;
	}

	public ReportSection FindGroupByGuid(string guid)
	{
		// Uses ordinal string equality; returns the first match when Guids repeat, or null when
		// none match.
		return Enumerable.FirstOrDefault(GetGroups(), (ReportSection group) => group.Guid == guid);
	}

	public ProjectSection FindDocumentByGuid(string guid)
	{
		return Enumerable.FirstOrDefault(GetDocuments(), (ProjectSection document) => document.Guid == guid);
	}

	public List<ProjectSection> FindDocumentsByGuids(List<string> guids)
	{
		// Results keep the order of the documents list, not of guids; a Guid repeated in guids
		// adds no extra copy. Each document is checked with a linear Contains, so cost grows with
		// documents times guids.
		return Enumerable.ToList(Enumerable.Where(GetDocuments(), (ProjectSection document) => guids.Contains(document.Guid)));
	}
}
