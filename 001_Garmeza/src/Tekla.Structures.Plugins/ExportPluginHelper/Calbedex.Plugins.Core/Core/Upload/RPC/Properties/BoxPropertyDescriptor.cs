/*
 * Wraps a CAD_BoxProperty as an upload property definition. Name, id, type and required asset
 * types come straight from the wrapped property, while display order and column width come from
 * the constructor. FillPropertyValues uses the session's mapping for this definition id to fill
 * each file's web property, either from CAD values read under the mapped name or from a value
 * built from a cached key. SetValue is the one place that writes a value into a web property,
 * converting it by property type, and both FillPropertyValues and SetPropertyValue go through it.
 * Whether the property is required depends on the file's folder, and OnDependencyChanged
 * recomputes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

namespace Calbedex.Plugins.Core.Upload.RPC.Properties
{
	internal sealed class BoxPropertyDescriptor : PropertyDefinitionBase
	{
		private readonly int columnWidth;

		private readonly int displayOrder;

		private readonly CAD_BoxProperty boxProperty;

		/// <summary>
		/// When the caller gives no values, displayOrder defaults to 99 and columnWidth to 100.
		/// </summary>
		public BoxPropertyDescriptor(CAD_BoxProperty boxProperty, int displayOrder = 99, int columnWidth = 100)
		{
			this.boxProperty = boxProperty;
			this.displayOrder = displayOrder;
			this.columnWidth = columnWidth;
		}

		public override string PropertyName()
		{
			return boxProperty.PropertyName;
		}

		public override EntityId DefinitionId()
		{
			return boxProperty.PropertyDefinitionMasterID;
		}

		public override List<AssetType> RequiredAssetTypes()
		{
			return AssetTypeConverter.FromRpcAssetTypes(boxProperty.RequiredForAssetTypes);
		}

		public override int ColumnWidth()
		{
			return columnWidth;
		}

		public override int DisplayOrder()
		{
			return displayOrder;
		}

		public override bool IsSimple()
		{
			return IsSimpleType(boxProperty);
		}

		public override PropertyTypeEnum PropertyType()
		{
			return boxProperty.PropertyType;
		}

		public override PluginWeb_Property CreateWebProperty()
		{
			return PluginWeb_Property.From(boxProperty);
		}

		public override bool ValidateEditable(UploadContext context, PluginWeb_File file, out string message)
		{
			// The definition id is formatted into the string key used by the session's
			// PropertyMappings. If a mapping exists and lacks a given marker string, editing is
			// refused with a message naming the current CAD program and the mapped value.
			// Otherwise editability follows boxProperty.IsEditable, and the message is empty when
			// editable.
			string id = IdFormatter.Format(DefinitionId());
			if (context.GetUploadSession().PropertyMappings.TryGetValue(id, out var mappedValue))
			{
				if (!mappedValue.Contains(StringTable.Get(-587868633)))
				{
					string format = StringTable.Get(-587868618);
					object[] args = new object[2];
					CadProgram cadProgram = CadProgramProvider.GetCurrent();
					args[0] = cadProgram.ToString();
					args[1] = mappedValue;
					message = StringResolver.Format(format, args);
					return false;
				}
			}
			message = (boxProperty.IsEditable ? string.Empty : StringTable.Get(-587868548));
			return boxProperty.IsEditable;
		}

		public override bool IsRequiredForFile(List<PluginWeb_Folder> folders, PluginWeb_File file)
		{
			EntityId? folderId = default(EntityId?);
			bool noFolder;
			// A missing file, missing BoxData or null FolderId all mean there is no folder to
			// check, so the property is not required.
			if (file == null || file.BoxData == null)
			{
				noFolder = true;
			}
			else
			{
				folderId = file.BoxData.FolderId;
				noFolder = !folderId.HasValue;
			}
			if (noFolder || folders == null || folders.Count <= 0)
			{
				return false;
			}
			// Only the first folder in the list is searched, and it is treated as the root of the
			// folder tree.
			PluginWeb_Folder rootFolder = folders[0];
			folderId = file.BoxData.FolderId;
			PluginWeb_Folder folder = FolderLocator.FindFolder(rootFolder, folderId.Value);
			if (folder == null)
			{
				return false;
			}
			// Drawings and views are checked against the folder's drawing metadata list and models
			// against its model metadata list, so any other asset type gives false. For example, a
			// Model file whose folder lists this definition id only under RequiredDrawingMetaData
			// gets false.
			bool requiredForDrawing = (file.FileAssetType == AssetType.Drawing || file.FileAssetType == AssetType.View) && folder.RequiredDrawingMetaData.Contains(DefinitionId());
			bool requiredForModel = file.FileAssetType == AssetType.Model && folder.RequiredModelMetaData.Contains(DefinitionId());
			return requiredForDrawing | requiredForModel;
		}

		public override bool CanEdit(UploadContext context)
		{
			return true;
		}

		public override void FillPropertyValues(UploadContext context, List<PluginWeb_File> files)
		{
			KeyValueMatcher matcher = new KeyValueMatcher();
			string id = IdFormatter.Format(DefinitionId());
			// With no mapping for this definition id, nothing is filled and existing values stay.
			if (!context.GetUploadSession().PropertyMappings.TryGetValue(id, out matcher.value))
			{
				return;
			}
			// Two specific mapped values also stop filling entirely.
			if (matcher.value.Equals(StringTable.Get(-587860478)) || matcher.value.Equals(StringTable.Get(-587860563)))
			{
				return;
			}
			// The mapped value is searched among the cached key/value entries, and a match yields
			// the key used later to build per-file values.
			EntityId? key = KeyValueCache.GetEntries().Find(matcher.MatchesValue)?.Key;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			// Without a cached key, the mapped value is used as a CAD property name, and its
			// values are read for all files at once, keyed by native file GUID.
			if (!key.HasValue)
			{
				Logger.Info(StringTable.Get(-587868485) + id + StringTable.Get(-587868424) + matcher.value, null);
				dictionary = context.GetCadPropertyReader().ReadValues(matcher.value);
			}
			foreach (PluginWeb_File file in files)
			{
				PluginWeb_Property webProperty = FindWebProperty(file);
				if (webProperty != null)
				{
					string value;
					// A value read from CAD wins, and the built value is used only when the file
					// has no read value and a cached key exists. A file with neither gets an empty
					// string, so every file holding this web property is overwritten.
					if (!dictionary.TryGetValue(file.NativeFileGuid, out value) && key.HasValue)
					{
						value = FileKeyValueBuilder.BuildValue(file, key.Value);
					}
					SetValue(webProperty, value ?? string.Empty);
				}
			}
		}

		protected override bool SetPropertyValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string message)
		{
			if (property != null)
			{
				SetValue(property, value);
				return true;
			}
			return false;
		}

		public override List<CustomPropertyId> CustomPropertyIds()
		{
			return new List<CustomPropertyId>
			{
				CustomPropertyId.BoxFolderPropertyConfig
			};
		}

		protected override void OnDependencyChanged(UploadContext context, PropertyDefinitionBase changedProperty, PluginWeb_File file, object value)
		{
			// A recompute of IsRequired for this file is triggered only by a change in the
			// property whose definition id is -996. A null context gives null folders, and so
			// false.
			if (changedProperty != null && (long)changedProperty.DefinitionId() == -996)
			{
				PluginWeb_Property webProperty = FindWebProperty(file);
				if (webProperty != null)
				{
					webProperty.IsRequired = IsRequiredForFile(context?.GetUploadSession()?.GetFolders(), file);
				}
			}
		}

		/// <summary>
		/// Any exception from converting or assigning is logged together with the value and the
		/// property, and is not rethrown.
		/// </summary>
		private void SetValue(PluginWeb_Property property, object value)
		{
			try
			{
				DropdownEntryMatcher matcher = new DropdownEntryMatcher();
				switch (boxProperty.PropertyType)
				{
				case PropertyTypeEnum.Text:
					property.TextValue = Convert.ToString(value);
					break;
				case PropertyTypeEnum.Date:
					// A string is parsed with Convert.ToDateTime and a DateTime is used directly.
					// TextValue then takes the long date form, which needs DateTimeValue to be
					// set.
					property.DateTimeValue = value is string text ? Convert.ToDateTime(text) : value as DateTime?;
					property.TextValue = property.DateTimeValue.Value.ToLongDateString();
					break;
				case PropertyTypeEnum.Enum:
					// With no dropdown entries there is nothing to select from, so a warning is
					// logged and the property is left unchanged.
					if (property?.DropdownValue?.Entries == null)
					{
						Logger.Warning(StringTable.Get(-587868924) + property?.PropertyName + StringTable.Get(-587868881), null);
						return;
					}
					matcher.key = Convert.ToString(value);
					// The entry is matched by its Key against the value's string form. If nothing
					// matches, the selection is cleared and TextValue becomes empty.
					property.DropdownValue.SelectedEntry = property.DropdownValue.Entries.Find(matcher.MatchesKey);
					property.TextValue = property.DropdownValue.SelectedEntry != null ? property.DropdownValue.SelectedEntry.DisplayValue : string.Empty;
					break;
				// Types other than Text, Date and Enum are not written, and an error is logged
				// instead.
				default:
					Logger.Error(string.Format(StringTable.Get(-587868854), boxProperty.PropertyType), null);
					break;
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(string.Format(StringTable.Get(-587868790), value, property?.PropertyName, property?.PropertyType), ex);
			}
		}

		public override string GetValueAsString(PluginWeb_File file)
		{
			PluginWeb_Property pluginWeb_Property = FindWebProperty(file);
			if (pluginWeb_Property == null)
			{
				return string.Empty;
			}
			// Date returns null when no date is set and Enum returns null when nothing is
			// selected, unlike the empty string returned when the file has no web property.
			switch (boxProperty.PropertyType)
			{
			case PropertyTypeEnum.Text:
				return pluginWeb_Property.TextValue;
			case PropertyTypeEnum.Date:
			{
				DateTime? dateTimeValue = pluginWeb_Property.DateTimeValue;
				return dateTimeValue.HasValue ? dateTimeValue.GetValueOrDefault().ToString() : null;
			}
			case PropertyTypeEnum.Enum:
			{
				CAD_DropdownEntry selectedEntry = pluginWeb_Property.DropdownValue.SelectedEntry;
				return selectedEntry?.ToString();
			}
			default:
				Logger.Error(string.Format(StringTable.Get(-587868854), boxProperty.PropertyType), null);
				return string.Empty;
			}
		}

		public override bool ValidateBatch(UploadContext context, List<PluginWeb_File> files)
		{
			return true;
		}

		private bool IsSimpleType(CAD_BoxProperty property)
		{
			// Text, Integer, Float, Boolean, Date and Long are simple, while Enum and every other
			// type are not.
			return property.PropertyType switch
			{
				PropertyTypeEnum.Text => true, 
				PropertyTypeEnum.Integer => true, 
				PropertyTypeEnum.Float => true, 
				PropertyTypeEnum.Boolean => true, 
				PropertyTypeEnum.Date => true, 
				PropertyTypeEnum.Long => true, 
				_ => false, 
			};
		}

		/// <summary>
		/// Holds the key that the List.Find predicate in SetValue compares against.
		/// </summary>
		private sealed class DropdownEntryMatcher
		{
			internal string key;

			internal bool MatchesKey(CAD_DropdownEntry entry)
			{
				return entry.Key == key;
			}
		}

		/// <summary>
		/// Holds the mapped value for the predicate in FillPropertyValues, and TryGetValue writes
		/// directly into its field.
		/// </summary>
		private sealed class KeyValueMatcher
		{
			internal string value;

			internal bool MatchesValue(KeyValueRPC_IDString entry)
			{
				return entry.Value == value;
			}
		}
	}
}
