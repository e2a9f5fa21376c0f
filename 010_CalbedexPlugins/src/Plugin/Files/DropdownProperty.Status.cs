using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The part of DropdownProperty that the code base lost: the name and the entries of the project's status property
/// (-988), taken from its definition on the service as the built upload window reads it (PluginWeb_Property.From).
/// </summary>
internal sealed partial class DropdownProperty
{
	private readonly string statusPropertyName;

	private readonly List<BoxPropertyDropdownEntry> statusEntries;

	public DropdownProperty(IProjectEntry statusDefinition)
	{
		PluginWeb_Property status = PluginWeb_Property.From(statusDefinition, null);
		statusPropertyName = status.PropertyName;
		statusEntries = status.DropdownValue?.Entries ?? new List<BoxPropertyDropdownEntry>();
	}
}
