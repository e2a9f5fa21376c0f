/*
 * Wraps an RPC building model for the web view, copying its file name, name and surroundings flag
 * and keeping a reference to the model itself.
 */
namespace PluginCore.Shared.Models
{
	public class PluginWeb_ViewBuildingModel
	{
		private string _fileName;

		public bool Surroundings;

		private string _modelName;

		public PluginCore.RPC.ViewBuildingModel Model;

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}

		public string ModelName
		{
			get
			{
				return _modelName;
			}
			set
			{
				_modelName = value;
			}
		}

		/// <summary>
		/// model must not be null; the file name comes from MainUpload and is left null when there
		/// is no main upload.
		/// </summary>
		public static PluginWeb_ViewBuildingModel From(PluginCore.RPC.ViewBuildingModel model)
		{
			PluginWeb_ViewBuildingModel pluginWeb_ViewBuildingModel = new PluginWeb_ViewBuildingModel();
			pluginWeb_ViewBuildingModel.Model = model;
			pluginWeb_ViewBuildingModel.FileName = ((model.MainUpload != null) ? model.MainUpload.FileName : null);
			pluginWeb_ViewBuildingModel.ModelName = model.Name;
			pluginWeb_ViewBuildingModel.Surroundings = model.Surroundings;
			return pluginWeb_ViewBuildingModel;
		}
	}
}
