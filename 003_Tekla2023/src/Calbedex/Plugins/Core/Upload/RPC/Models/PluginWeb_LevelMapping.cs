/*
 * Turns a SourceLevel into a mapping row that pairs the source level with a selected Calbedex
 * level or a new level name. The constructor copies the name, guid, elevation and source guids. It
 * also works out the mapped and export flags from the source level.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	internal class PluginWeb_LevelMapping : PluginWeb_LevelDataShared
	{
		public BoxPropertyDropdown CalbedexLevels { get; set; }

		public string NewLevelName { get; set; }

		public ProfileData SelectedCalbedexLevel { get; set; }

		public bool IsMappedInitially { get; set; }

		public PluginWeb_LevelMapping(SourceLevel level)
		{
			base.Name = level.Name;
			base.Guid = level.Guid;
			base.Elevation = level.GetElevation();
			base.SourceGuids = level.SourceGuids;
			// The constructor does not fill the dropdown of Calbedex levels.
			CalbedexLevels = null;
			SelectedCalbedexLevel = level.SelectedLevel;
			IsMappedInitially = level.IsMapped();
			// The export choice is the inverse of the source level's exclusion flag.
			base.IsChosenForExport = !level.IsExcludedFromExport();
			// Each new row starts disabled, whatever the source level's state.
			base.IsEnabled = false;
		}
	}
}
