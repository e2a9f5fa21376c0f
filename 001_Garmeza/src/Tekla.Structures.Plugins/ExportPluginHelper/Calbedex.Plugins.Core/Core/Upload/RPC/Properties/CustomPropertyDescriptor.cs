/*
 * Describes an upload property known only by its name, with fixed settings: Text type, all three
 * asset types, simple and visible, and never editable or required. The constructor parses the name
 * into the definition id, so the name must be one that IdParser accepts. FillPropertyValues reads
 * CAD values for that name once, writes non-blank values into each file's existing web property or
 * adds a new one, and then marks the definition initialized. GetValueAsString refuses to read
 * before that point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

namespace Calbedex.Plugins.Core.Upload.RPC.Properties
{
	internal sealed class CustomPropertyDescriptor : PropertyDefinitionBase
	{
		private readonly int columnWidth;

		private readonly bool isSimple;

		private readonly bool isVisible;

		private readonly string propertyName;

		private readonly EntityId definitionId;

		private readonly PropertyTypeEnum propertyType;

		private readonly List<AssetType> assetTypes;

		private readonly int displayOrder;

		public CustomPropertyDescriptor(string propertyName)
		{
			this.propertyName = propertyName;
			// The id is parsed from the property name, so two descriptors with the same name share
			// one definition id.
			definitionId = (EntityId)(long)IdParser.Parse(propertyName);
			propertyType = PropertyTypeEnum.Text;
			assetTypes = new List<AssetType>
			{
				AssetType.Drawing,
				AssetType.Model,
				AssetType.View
			};
			isSimple = true;
			// int.MaxValue sorts this definition after every definition with a lower display
			// order.
			displayOrder = int.MaxValue;
			columnWidth = 150;
			isVisible = true;
		}

		public override string PropertyName()
		{
			return propertyName;
		}

		public override EntityId DefinitionId()
		{
			return definitionId;
		}

		public override PropertyTypeEnum PropertyType()
		{
			return propertyType;
		}

		public override List<AssetType> RequiredAssetTypes()
		{
			return assetTypes;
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
			return isSimple;
		}

		public override bool IsVisible()
		{
			return isVisible;
		}

		public override bool SupportsUpload()
		{
			return true;
		}

		public override string GetDescription()
		{
			return StringResolver.Format(StringTable.Get(-587867845));
		}

		public override PluginWeb_Property CreateWebProperty()
		{
			return new PluginWeb_Property
			{
				PropertyName = PropertyName(),
				PropertyDefinitionMasterID = DefinitionId(),
				RequiredForAssetTypes = AssetTypeConverter.ToRpcAssetTypes(RequiredAssetTypes()),
				IsFontSubtle = true
			};
		}

		public override void FillPropertyValues(UploadContext context, List<PluginWeb_File> files)
		{
			// Values are read from CAD only on the first fill, and later calls leave the files as
			// they are.
			if (!IsInitialized())
			{
				Dictionary<string, string> dictionary = context.GetCadPropertyReader().ReadValues(PropertyName());
				foreach (PluginWeb_File item in files)
				{
					// Files with no read value or only a blank one are skipped, so no empty
					// property is added.
					dictionary.TryGetValue(item.NativeFileGuid, out var value);
					if (!string.IsNullOrWhiteSpace(value))
					{
						// An existing property with this definition id is updated in place, and a
						// new one is created only when none exists, which keeps one property per
						// id on a file.
						PluginWeb_Property pluginWeb_Property = item.GetPropertyIfExists(DefinitionId());
						if (pluginWeb_Property != null)
						{
							pluginWeb_Property.TextValue = value;
							continue;
						}
						PluginWeb_Property pluginWeb_Property2 = CreateWebProperty();
						pluginWeb_Property2.TextValue = value;
						item.Properties.Add(pluginWeb_Property2);
					}
				}
			}
			// The constructor sets isVisible to true, so this branch always marks the definition
			// initialized.
			if (IsVisible())
			{
				SetInitialized(true);
			}
		}

		protected override bool SetPropertyValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string message)
		{
			throw new NotImplementedException(StringTable.Get(-587867800));
		}

		public override bool ValidateBatch(UploadContext context, List<PluginWeb_File> files)
		{
			throw new NotImplementedException(StringTable.Get(-587867800));
		}

		public override string GetValueAsString(PluginWeb_File file)
		{
			// Reading before FillPropertyValues has run throws, because the values have not yet
			// been loaded.
			if (!IsInitialized())
			{
				throw new ValidationException(StringTable.Get(-587867740));
			}
			// A file without this property returns null.
			return file.GetPropertyIfExists(DefinitionId())?.TextValue;
		}

		public override bool CanEdit(UploadContext context)
		{
			return false;
		}

		public override bool ValidateEditable(UploadContext context, PluginWeb_File file, out string message)
		{
			message = string.Empty;
			return false;
		}

		public override bool IsRequiredForFile(List<PluginWeb_Folder> folders, PluginWeb_File file)
		{
			return false;
		}

		public override bool ValidateValue(PluginWeb_File file, PluginWeb_Property property, out string message)
		{
			message = string.Empty;
			return true;
		}
	}
}
