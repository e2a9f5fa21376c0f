using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Turns a Box property as the web service sends it (CAD_BoxProperty, with the service's asset and property types)
/// into the upload window's own types (ViewKind, PropertyKind, PluginWeb_Property), for the handler of such a
/// property (CadPropertyAdapter).
/// </summary>
internal static class ListConverter
{
    // A Box drawing property applies to the drawings and views of the upload window, a model property to the model and its IFC.
    public static List<ViewKind> FromCadTypes(List<AssetTypeEnum> assetTypes)
    {
        return (assetTypes ?? new List<AssetTypeEnum>()).SelectMany(assetType =>
        {
            switch (assetType)
            {
                case AssetTypeEnum.Drawing:
                    return new[] { ViewKind.Drawing, ViewKind.View };
                case AssetTypeEnum.Model:
                    return new[] { ViewKind.Model, ViewKind.IFC };
                default:
                    return new ViewKind[0];
            }
        }).Distinct().ToList();
    }

    public static PropertyKind ToPropertyKind(PropertyTypeEnum propertyType)
    {
        switch (propertyType)
        {
            case PropertyTypeEnum.Text:
                return PropertyKind.Text;
            case PropertyTypeEnum.Date:
            case PropertyTypeEnum.DateTime:
                return PropertyKind.Date;
            case PropertyTypeEnum.Enum:
                return PropertyKind.List;
            default:
                return PropertyKind.Unknown;
        }
    }

    public static PluginWeb_Property ToPluginProperty(CAD_BoxProperty boxProperty)
    {
        BoxPropertyDropdown dropdown = null;
        if (boxProperty.DropdownValue != null)
        {
            dropdown = new BoxPropertyDropdown
            {
                Value = boxProperty.DropdownValue.Value,
                SelectedKey = boxProperty.DropdownValue.SelectedKey,
                OriginalKey = boxProperty.DropdownValue.OriginalKey,
                Entries = (boxProperty.DropdownValue.Entries ?? new List<CAD_DropdownEntry>()).Select(entry => new BoxPropertyDropdownEntry
                {
                    Key = entry.Key,
                    DisplayValue = entry.DisplayValue,
                    Details = entry.Details,
                    Id = entry.Id
                }).ToList()
            };
            dropdown.SelectedEntry = dropdown.Entries.FirstOrDefault(entry => entry.Key == dropdown.SelectedKey);
        }
        return new PluginWeb_Property
        {
            PropertyName = boxProperty.PropertyName,
            IsEditable = boxProperty.IsEditable,
            PropertyDefinitionMasterID = (long)boxProperty.PropertyDefinitionMasterID,
            PropertyType = ToPropertyKind(boxProperty.PropertyType),
            TextValue = boxProperty.TextValue,
            DateTimeValue = boxProperty.DateTimeValue,
            DropdownValue = dropdown,
            RequiredForAssetTypes = FromCadTypes(boxProperty.RequiredForAssetTypes),
            EditableReason = string.Empty
        };
    }
}
