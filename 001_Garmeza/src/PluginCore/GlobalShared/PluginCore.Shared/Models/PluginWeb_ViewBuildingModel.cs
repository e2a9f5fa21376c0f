using PluginCore.RPC;

namespace PluginCore.Shared.Models
{
	public class PluginWeb_ViewBuildingModel
	{
		public string FileName { get; set; }

        public string ModelName { get; set; }

        public bool Surroundings;

        public ViewBuildingModel Model;

        public static PluginWeb_ViewBuildingModel From(ViewBuildingModel model)
		{
			return new PluginWeb_ViewBuildingModel
			{
				Model = model,
				FileName = model.MainUpload?.FileName ?? "Unknown",
				ModelName = model.Name,
				Surroundings = model.Surroundings,
			};
		}
	}
}
