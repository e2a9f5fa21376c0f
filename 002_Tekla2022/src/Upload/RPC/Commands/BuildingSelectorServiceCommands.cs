/*
 * Exposes building selection as commands: every member forwards directly to the
 * BuildingSelectorBackend given at construction, which supplies the commit, validation and initial
 * list that ICommandHandler<BuildingModel, List<BuildingModel>> requires.
 */
using System.Collections.Generic;
using PluginCore.Shared.Models;

namespace PluginCore.Upload.RPC.Commands;

internal class BuildingSelectorCommands : CommandBase, ICommandHandler<BuildingModel, List<BuildingModel>>
{
	private readonly BuildingSelectorBackend _instance;

	internal BuildingSelectorCommands(BuildingSelectorBackend instance)
	{
		_instance = instance;
	}

	public override string CommandsNamespace => StringTable.Resolve(-1556146453);

	/// <summary>
	/// Not part of the handler interface; returns the view models for one building ID.
	/// </summary>
	public List<PluginWeb_ViewBuildingModel> GetBuildingModels(int buildingId)
	{
		return _instance.GetBuildingModels(buildingId);
	}

	public void Commit(BuildingModel obj)
	{
		_instance.Commit(obj);
	}

	public bool CanCommit(BuildingModel obj)
	{
		return _instance.CanCommit(obj);
	}

	public List<BuildingModel> Initialize()
	{
		return _instance.Initialize();
	}
}
