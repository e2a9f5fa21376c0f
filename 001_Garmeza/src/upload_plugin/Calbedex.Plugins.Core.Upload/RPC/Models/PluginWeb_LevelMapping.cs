/*
 * Builds the mapping state for one level from an ObjectCopy, taking the elevation from its scale,
 * the source guids from its tags and the selected level from its path.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	internal class PluginWeb_LevelMapping : PluginWeb_LevelDataShared
	{
		public PluginWeb_LevelMapping(ObjectCopy level)
		{
			Name = level.Name;
			Guid = level.Guid;
			Elevation = level.GetScale();
			SourceGuids = level.Tags;
			// CalbedexLevels starts null and IsEnabled starts false. IsChosenForExport is the
			// inverse of the level's read-only flag.
			CalbedexLevels = null;
			SelectedCalbedexLevel = level.Path;
			IsMappedInitially = level.GetIsLocked();
			IsChosenForExport = !level.GetIsReadOnly();
			IsEnabled = false;
		}

		public BoxPropertyDropdown CalbedexLevels { get; set; }
		public string NewLevelName { get; set; }
		public DrawingStyle SelectedCalbedexLevel { get; set; }
		public bool IsMappedInitially { get; set; }
	}
}
