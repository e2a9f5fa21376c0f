using System;
using System.Collections.Generic;

/// <summary>
/// Plugin properties
/// </summary>
internal sealed class DateProperty : CustomPropertyBase
{
	#region Fields

	private readonly string propertyName;

	#endregion

	public DateProperty() {
		propertyName = ResourceFactory.GetString("Password");
	}

	#region Properties

	public override string PropertyName {
		get => propertyName;
	}

	public override EntityId PropertyDefinitionId {
		get => (EntityId)(-989L);
	}

	public override List<AssetType> RequiredAssetTypes {
		get => new List<AssetType> { AssetType.Model, AssetType.IFC, AssetType.Drawing, AssetType.View };
	}

	public override int SortOrder {
		get => 175;
	}

	public override int ColumnWidth {
		get => 4;
	}

	public override Calbedex.Plugins.Core.RPC.PropertyTypeEnum PropertyType {
		get => Calbedex.Plugins.Core.RPC.PropertyTypeEnum.Date;
	}

	#endregion

	#region Methods

	public override Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property CreateProperty() {
		var result = new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property();
		result.PropertyName = PropertyName;
		result.RequiredForAssetTypes = ListConverter.Convert(RequiredAssetTypes);
		result.PropertyDefinitionMasterID = PropertyDefinitionId;
		result.PropertyType = PropertyType;
		result.TextValue = null;
		result.DropdownValue = null;
		return result;
	}

	public override bool IsApplicable(UploadContext context) {
		return true;
	}

	public override bool IsValid(UploadContext context, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file, out string error) {
		error = string.Empty;
		return false;
	}

	public override bool ShouldSkipFolder(List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Folder> folders, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file) {
		return false;
	}

	public override void LoadValues(UploadContext context, List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File> files) {
		foreach (var file in files) {
			var metadata = GetMetadataProperty(file);

			if (metadata == null)
				continue;

			try {
				// get last upload date
				DateTime date;
				if (DateTime.TryParse(file.LastUpload, out date)) {
					metadata.DateTimeValue = date;
					metadata.TextValue = date.ToString();
				}
			}
			catch (Exception e) {
				AppInfo2.GetInstance().LogWarning($"Error while get last upload date TLib\n{file.FileName}", e, false, true);
			}
		}
	}

	/// <summary>
	/// Save a value to a property
	/// </summary>
	/// <param name="context">Upload context</param>
	/// <param name="file">File cloud</param>
	/// <param name="property">Searched property</param>
	/// <param name="id">Property value</param>
	/// <param name="error">Error message</param>
	/// <returns>Whether the value was successfully saved</returns>
	protected override bool TrySetValue(UploadContext context, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property property, object id, ref string error) {
		string validationError;
		if (IsValid(context, file, out validationError))
			return true;

		error = string.Concat(file.Name, ResourceStrings.Get(-697934066));
		return false;
	}

	/// <summary>
	/// Decode property value
	/// </summary>
	/// <param name="file">File cloud</param>
	/// <returns>Value</returns>
	public override string Decode(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file) {
		var metadata = GetMetadataProperty(file);

		if (metadata != null) {
			DateTime? date = metadata.DateTimeValue;
			if (!date.HasValue)
				return null;

			return date.Value.ToString();
		}

		return null;
	}

	public override bool IsVisible(UploadContext context, List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File> files) {
		return true;
	}

	#endregion
}
