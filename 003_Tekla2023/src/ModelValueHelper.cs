using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tekla.Structures.Model;

namespace App.Wizard
{
    /// <summary>
    /// Values of the open model that the IFC export window offers (ExportWindow).
    /// </summary>
    internal static class ModelValueHelper
    {
        /// <summary>
        /// The additional property sets of the IFC export: the names of the .xml files in the model's AdditionalPSets
        /// folder (none when the folder does not exist).
        /// </summary>
        public static List<string> GetPropertySetNames(Model model)
        {
            string folder = Path.Combine(model.GetInfo().ModelPath, "AdditionalPSets");
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            return Directory.GetFiles(folder, "*.xml").Select(Path.GetFileNameWithoutExtension).OrderBy(name => name).ToList();
        }
    }
}
