using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class IfcConfigurationProperty : CustomPropertyBase
{
    private readonly string propertyName;

    public IfcConfigurationProperty()
    {
        propertyName = ResourceFactory.Localize(ResourceStrings.Get(-697934211));
    }
    public override string PropertyName => propertyName;
    public override EntityId PropertyDefinitionId => (EntityId)(-998L);
    public override List<AssetType> RequiredAssetTypes => new List<AssetType> { AssetType.IFC };

    public override int MaxLength => 0;
    public override int DisplayOrder => 0;
    public override PropertyTypeEnum PropertyType => PropertyTypeEnum.Text;

    /// <summary>
    /// Construct a new <see cref="PluginWeb_Property"/> -instance.
    /// </summary>
    public override PluginWeb_Property MakePropertyPayload()
    {
        return new PluginWeb_Property
        {
            PropertyName = PropertyName,
            PropertyDefinitionMasterID = PropertyDefinitionId,
            PropertyType = PropertyType,
            TextValue = null,
            RequiredForAssetTypes = ListConverter.Convert(RequiredAssetTypes),
            DropdownValue = null,
        };
    }


    public override void PopulateValues(UploadContext ctx, List<PluginWeb_File> itemsToPopulate)
    {
        PluginWeb_File file;
        PluginWeb_Property? itemPayload;
        foreach (var itemInPayload in itemsToPopulate)
        {
            file = itemInPayload;
            itemPayload = GetModelForUpload(file);
            if (itemPayload is null) continue;

            itemPayload.TextValue = !string.IsNullOrEmpty(file.IFCConfiguration) ? file.IFCConfiguration : ResourceStrings.Get(-697921646);
        }
    }
    public override bool GetModelRPCValue(UploadContext ctx, PluginWeb_File file, out string errorMessage)
    {
        errorMessage = ResourceStrings.Get(-697934267);
        return false;
    }
    public override bool IsFolderExcluded(List<PluginWeb_Folder> validFolders, PluginWeb_File file) => false;
    public override bool IsSatisfied(UploadContext ctx) => false;

    /// <summary>
    /// Processes a file by injecting a processed value into the payload for the RPC request.
    /// </summary>
    /// <param name="ctx">The context object.</param>
    /// <param name="file">The file to be processed.</param>
    /// <param name="itemPayload">The payload object to be modified.</param>
    /// <param name="valueToInject">The value to be injected into the payload.</param>
    /// <param name="errorMessage">Error message to be displayed in the upload log.</param>
    /// <returns>True on successful processing, else false.</returns>
    protected override bool TryParseValue(UploadContext ctx, PluginWeb_File file, PluginWeb_Property? itemPayload, System.Object valueToInject, ref string errorMessage)
    {
        if (itemPayload is not null)
        {
            itemPayload.TextValue = Convert.ToString(valueToInject);
            return true;
        }

        errorMessage = $"{file.Name}{ResourceStrings.Get(-697933939)}";
        return false;
    }
    public override string GetDisplayValue(PluginWeb_File file) => GetModelForUpload(file)?.TextValue;

    public override bool IsApplicable(UploadContext ctx, List<PluginWeb_File> files) => true;
}
