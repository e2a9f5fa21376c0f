/*
 * Declares file operations for a building base ID: validating a file list together with deleted
 * drawing external IDs, and fetching files for drawing ID/name pairs.
 */
using System.Collections.Generic;
using PluginCore.RPC;

namespace PluginCore.Interfaces
{
	public interface IBoxService
	{
		ValidationResult ValidateFiles3(List<PririLorFile> files, List<string> deletedDrawingExternalIDs, int buildingBaseID, bool skipWarnings);

		List<PririLorFile> GetFiles(List<KeyValueStringString> drawingExtenalAndName, bool include3DFile, string modelName, int? buildingModelID, int buildingBaseID);
	}
}
