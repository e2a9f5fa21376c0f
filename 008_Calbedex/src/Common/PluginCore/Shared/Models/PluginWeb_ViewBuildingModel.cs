/*
 * Builds a display row for a ViewBuildingModel received over RPC. From keeps the source object in
 * Model and copies a file name, a model name and the Surroundings flag out of it.
 */
using PluginCore.RPC;

namespace PluginCore.Shared.Models
{
    public class PluginWeb_ViewBuildingModel
    {
        private string _FileName;
        public bool Surroundings;

        public string FileName
        {
            get
            {
                return _FileName;
            }

            set
            {
                _FileName = value;
            }
        }
        private string _ModelName;
        public PluginCore.RPC.ViewBuildingModel Model;

        public string ModelName
        {
            get
            {
                return _ModelName;
            }

            set
            {
                _ModelName = value;
            }
        }

        /// <summary>
        /// When MainUpload is null, FileName becomes "-" rather than null, so the row always has
        /// some text to show.
        /// </summary>
        public static PluginWeb_ViewBuildingModel From(ViewBuildingModel model)
        {
            var result = new PluginWeb_ViewBuildingModel
            {
                Model = model,
                FileName = model.MainUpload == null
                    ? "-"
                    : model.MainUpload.FileName,
                ModelName = model.Name
            };
            // Surroundings is set only when the source flag is true; otherwise it keeps the
            // field's default of false, so the result is the same either way.
            if (model.Surroundings)
                result.Surroundings = model.Surroundings;
            return result;
        }
    }
}
