/*
 * Carries the metadata of one uploaded file and implements IFileMetadata. Helpers look up a
 * property by its master id and classify the file by its ViewKind.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	public class PluginWeb_File : IFileMetadata
	{
		public string NativeCadName { get; set; }
		/// <summary>
		/// Defaults to an empty string instead of null.
		/// </summary>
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
		/// <summary>
		/// Starts as an empty list, so GetPropertyIfExists can call Find without first creating the
		/// list.
		/// </summary>
		public List<PluginWeb_Property> Properties { get; set; } = new List<PluginWeb_Property>();
		public KeyValueBooleanNumber RoomsExport { get; set; }
		public ViewKind FileAssetType { get; set; }
		public string SheetNumber { get; set; }
		public string LastUpload { get; set; }
		public string IFCConfiguration { get; set; }
		public List<PluginWeb_PreviewSelection> PreviewSelections { get; set; }

		public PluginWeb_Property GetPropertyIfExists(LongId propertyMasterId)
		{
			// Compares both ids as long values and returns the first match, or the element type's
			// default when nothing matches.
			return Properties.Find(x => (long)x.PropertyDefinitionMasterID == (long)propertyMasterId);
		}

		public bool IsDrawing()
		{
			// True only for the Drawing and View kinds.
			return FileAssetType == ViewKind.Drawing
				   || FileAssetType == ViewKind.View;
		}

		public bool IsModel()
		{
			// True only for Model and IFC. Any kind outside these four makes both IsDrawing and
			// IsModel false.
			return FileAssetType == ViewKind.Model
				   || FileAssetType == ViewKind.IFC;
		}
	}
}
