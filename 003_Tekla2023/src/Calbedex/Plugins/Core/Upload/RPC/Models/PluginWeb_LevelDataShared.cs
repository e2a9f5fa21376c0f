/*
 * Holds the level fields that both the mapping and creation models use: the enabled flag, the
 * export flag, the elevation and the source element guids.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Shared.Models;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	internal class PluginWeb_LevelDataShared : Plugin_AbstractData
	{
		public bool IsEnabled { get; set; }

		public bool IsChosenForExport { get; set; }

		public double Elevation { get; set; }

		/// <summary>
		/// There is no initializer, so this stays null until it is assigned.
		/// </summary>
		public List<string> SourceGuids { get; set; }
	}
}
