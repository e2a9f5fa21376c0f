using PluginCore.RPC;
using System.Collections.Generic;

namespace PluginCore.Interfaces
{
    public interface IBoxService
    {
        /// <summary>
        /// Get files from the backend - automatically determine IDs depending on if they are new
        /// </summary>
        /// <param name="drawingExtenalAndName">List with external ID and screen text display name</param>
        /// <param name="modelName">The export name of the active model name</param>
        /// <param name="buildingModelID">The modelID of the current model's, use itinerary if not set</param>
        /// <param name="buildingBaseID">The id the will be set on the created model</param>
        List<PririLorFile> GetFiles(List<KeyValueStringString> drawingExtenalAndName, bool include3DFile, string modelName, int? buildingModelID, int buildingBaseID);

        ValidationResult ValidateFiles3(List<PririLorFile> files, List<string> deletedDrawingExternalIDs, int buildingBaseID, bool skipWarnings);
    }
}
