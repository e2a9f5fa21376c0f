/*
 * Exposes an IBuildingSelector as commands under the "Commands" namespace, for the ICommands
 * contract over BuildingModel; every member forwards directly to the wrapped selector.
 */
using PluginCore.Shared.Models;
using PluginCore.Shared.Services;
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Commands
{
	internal class BuildingSelectorCommands : AbstractCommand, ICommands<BuildingModel, List<BuildingModel>>
	{
		private readonly IBuildingSelector _instance;

		internal BuildingSelectorCommands(IBuildingSelector instance)
		{
			_instance = instance;
		}

		public override string CommandsNamespace
		{
			get
			{
				return "Commands";
			}
		}

		/// <summary>
		/// Adds a call outside the ICommands contract that returns the view models for one building
		/// ID, exactly as the selector produces them.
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
}
