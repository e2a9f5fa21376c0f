/*
 * Builds a web-facing view of a building model by copying its name and surroundings flag and
 * keeping a reference to the source model itself.
 */
using PluginCore.RPC;

namespace PluginCore.Shared.Models;

public class PluginWeb_ViewBuildingModel
{
	public string FileName { get; set; }

	public bool Surroundings;

	public string ModelName { get; set; }

	public ViewBuildingModel Model;

	public static PluginWeb_ViewBuildingModel From(ViewBuildingModel model)
	{
		PluginWeb_ViewBuildingModel pluginWeb_ViewBuildingModel = new PluginWeb_ViewBuildingModel();
		pluginWeb_ViewBuildingModel.Model = model;
		// A model with no MainUpload gets a fixed fallback file name instead of being
		// dereferenced.
		pluginWeb_ViewBuildingModel.FileName = model.MainUpload != null ? model.MainUpload.FileName : StringTable.Resolve(-1556102358);
		pluginWeb_ViewBuildingModel.ModelName = model.Name;
		pluginWeb_ViewBuildingModel.Surroundings = model.Surroundings;
		return pluginWeb_ViewBuildingModel;
	}
}
