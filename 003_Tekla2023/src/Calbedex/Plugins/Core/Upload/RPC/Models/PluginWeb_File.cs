/*
 * Describes one file to upload. It extends PluginFileBase with titles, source and drawing
 * identifiers, the target building model, box data, room export settings and a list of properties.
 * Helper methods classify the file by FileAssetType and look up one of its properties by
 * definition master id.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	public class PluginWeb_File : PluginFileBase
	{
		public string NativeCadName { get; set; }

		public string ExistingBimTitle { get; set; } = string.Empty;


		public string Title { get; set; }

		public string FileName { get; set; }

		public string SourceModelGuid { get; set; }

		public string NativeFileGuid { get; set; }

		public string DrawingExternalId { get; set; }

		public LongId BuildingModelId { get; set; }

		public string BuildingModelExternalId { get; set; }

		public string ParentGuid { get; set; }

		public PluginWeb_BoxData BoxData { get; set; }

		public List<PluginWeb_Property> Properties { get; set; } = new List<PluginWeb_Property>();


		public Calbedex.Plugins.Core.Client.Shared.Models.KeyValueBooleanNumber RoomsExport { get; set; }

		public ResourceKind FileAssetType { get; set; }

		/// <summary>
		/// Both ids are compared as long values. List.Find returns the first match, or null when no
		/// property matches, including when the list is empty.
		/// </summary>
		public PluginWeb_Property? GetPropertyIfExists(LongId propertyMasterId)
		{
			return Properties.Find((PluginWeb_Property p) => (long)p.PropertyDefinitionMasterID == (long)propertyMasterId);
		}

		public string? SheetNumber { get; set; }

		public string? LastUpload { get; set; }

		public string? IFCConfiguration { get; set; }

		/// <summary>
		/// Both Drawing and View count as drawings.
		/// </summary>
		public bool IsDrawing()
		{
			if (FileAssetType != ResourceKind.Drawing)
			{
				return FileAssetType == ResourceKind.View;
			}
			return true;
		}

		/// <summary>
		/// Both Model and IFC count as models. No FileAssetType value is treated as both a model
		/// and a drawing.
		/// </summary>
		public bool IsModel()
		{
			if (FileAssetType != ResourceKind.Model)
			{
				return FileAssetType == ResourceKind.IFC;
			}
			return true;
		}

		public List<PluginWeb_PreviewSelection>? PreviewSelections { get; set; }
	}
}
