/*
 * Defines a text property for drawing assets that is filled only from the plugin model and refuses
 * all edits and folder requirements. It is applicable only when GetIfcData on the plugin model
 * returns at least one entry. LoadValues then looks up each file's record by its Guid and copies
 * the record value into that file's property.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class FixedTextProperty : CustomPropertyBase
{
    public FixedTextProperty()
    {
        propertyName = ResourceFactory.Resolve(ResourceStrings.Get(-697936589));
    }

    public override string PropertyName => propertyName;

    public override EntityId PropertyDefinitionMasterId => (EntityId)(-992L);

    public override List<AssetType> RequiredForAssetTypes => new List<AssetType> { AssetType.Drawing };

    public override int MaxLength => 100;

    public override int Precision => 15;

    public override PropertyTypeEnum PropertyType => PropertyTypeEnum.Text;

    public override PluginWeb_Property CreateProperty()
    {
        // Builds a blank property with this definition's name, id, type and drawing asset type;
        // TextValue stays null until LoadValues fills it.
        return new PluginWeb_Property()
        {
            PropertyName = this.PropertyName,
            RequiredForAssetTypes = ListConverter.ToCadTypes(this.RequiredForAssetTypes),
            PropertyDefinitionMasterID = this.PropertyDefinitionMasterId,
            PropertyType = this.PropertyType,
            TextValue = null, // Leave blank
            DropdownValue = null // Not in use
        };
    }

    /// <summary>
    /// Refuses every edit; the message is a resource format string filled with the stamper name and
    /// date from SystemInfo.
    /// </summary>
    public override bool CanEdit(UploadContext aPlugin, PluginWeb_File file, out string rejectionMessage)
    {
        rejectionMessage = string.Format(ResourceStrings.Get(-697934417), SystemInfo.StamperNameDateString());
        return false;
    }

    public override bool CanAddToFolder(List<PluginWeb_Folder> requiredbyFolders, PluginWeb_File file)
    {
        return false;
    }

    public override bool IsApplicable(UploadContext aPlugin)
    {
        return aPlugin.GetPluginModel().GetIfcData().Count > 0;
    }

    public override void LoadValues(UploadContext aPlugin, List<PluginWeb_File> results)
    {
        foreach (PluginWeb_File result in results)
        {
            // Files that do not carry this property are skipped, so results may mix files with and
            // without it.
            PluginWeb_Property hookProperty = GetPropertyFor(result);
            if (hookProperty == null)
            {
                continue;
            }

            // A missing record only logs a warning with the file name; the null-conditional then
            // leaves TextValue null instead of throwing.
            PropertyRecord record = aPlugin.GetPluginModel().FindRecord(result.Guid);
            AppInfo2.WarnIfNull(record, string.Concat(ResourceStrings.Get(-697934433), result.Name));
            hookProperty.TextValue = record?.Value;
        }
    }

    protected override bool TrySetValue(
        UploadContext aPlugin,
        PluginWeb_File file,
        PluginWeb_Property folderPropertyConfig,
        object deliveryPropertyValue,
        ref string message)
    {
        string rejectionMessage;
        // With CanEdit refusing, message becomes the file name followed by a resource suffix and
        // false is returned.
        if (!CanEdit(aPlugin, file, out rejectionMessage))
        {
            message = string.Concat(file.Name, ResourceStrings.Get(-697934548));
            return false;
        }

        folderPropertyConfig.TextValue = (string)deliveryPropertyValue;
        return true;
    }

    public override string GetValueAsString(PluginWeb_File file)
    {
        PluginWeb_Property prop = GetPropertyFor(file);
        // Files without the property yield an empty string, while a property whose value was never
        // loaded yields null.
        if (prop == null) return string.Empty;

        return prop.TextValue;
    }

    public override bool ValidateFiles(UploadContext aPlugin, List<PluginWeb_File> presentCadFiles)
    {
        return true;
    }
}
