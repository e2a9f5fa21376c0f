/*
 * Converts box properties between the internal BoxProperty and two service shapes.
 * PririLorProperty carries its value as DummyString, DummyDateTime and a list of dropdown strings.
 * CAD_BoxProperty carries TextValue, DateTimeValue, a structured dropdown, edit flags and required
 * asset types. Inbound methods come in pairs that build the same BoxProperty and differ only in
 * whether it is returned as IBoxPropertyValue or IBoxPropertyDefinition. Outbound methods rebuild
 * each service shape from a BoxProperty, and nested dropdowns, property types and asset types go
 * through their own mapper extensions.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxPropertyMapper
    {
        /// <summary>
        /// Only the fields that PririLorProperty carries are set here. IsEditable, IsEdited,
        /// RequiredForAssetTypes and the structured DropdownValues are not assigned.
        /// </summary>
        internal static IBoxPropertyValue MapToInternalValue(this PririLorProperty boxProperty)
        {
            if (boxProperty == null)
                return null;

            return new BoxProperty
            {
                PropertyDefinitionMasterId = boxProperty.PropertyDefinitionMasterID,
                PropertyType = boxProperty.PropertyType.MapToInternal(),
                TextValue = boxProperty.DummyString,
                DateTimeValue = boxProperty.DummyDateTime,
                DropdownValuesStrings = boxProperty.DropdownValues,
                PropertyName = boxProperty.PropertyName
            };
        }

        /// <summary>
        /// Every CAD field is carried, so a property mapped in here and back out through
        /// MapToCadBoxProperty passes all nine fields through. A null dropdown stays null on both
        /// legs.
        /// </summary>
        internal static IBoxPropertyValue MapToInternalValue(this CAD_BoxProperty boxProperty)
        {
            if (boxProperty == null)
                return null;

            return new BoxProperty
            {
                PropertyDefinitionMasterId = boxProperty.PropertyDefinitionMasterID,
                PropertyType = boxProperty.PropertyType.MapToInternal(),
                TextValue = boxProperty.TextValue,
                DateTimeValue = boxProperty.DateTimeValue,
                DropdownValues = boxProperty.DropdownValue.MapToInternal(),
                PropertyName = boxProperty.PropertyName,
                IsEditable = boxProperty.IsEditable,
                IsEdited = boxProperty.IsEdited,
                RequiredForAssetTypes = boxProperty.RequiredForAssetTypes.MapToInternal()
            };
        }

        /// <summary>
        /// Builds the same BoxProperty as the PririLorProperty value overload but returns it
        /// through the definition interface. The upload data mapper converts its property list with
        /// these definition overloads.
        /// </summary>
        internal static IBoxPropertyDefinition MapToInternalDefinition(this PririLorProperty boxProperty)
        {
            if (boxProperty == null)
                return null;

            return new BoxProperty
            {
                PropertyDefinitionMasterId = boxProperty.PropertyDefinitionMasterID,
                PropertyType = boxProperty.PropertyType.MapToInternal(),
                TextValue = boxProperty.DummyString,
                DateTimeValue = boxProperty.DummyDateTime,
                DropdownValuesStrings = boxProperty.DropdownValues,
                PropertyName = boxProperty.PropertyName
            };
        }

        /// <summary>
        /// Takes the same fields as the CAD value overload and exposes the result as a definition.
        /// </summary>
        internal static IBoxPropertyDefinition MapToInternalDefinition(this CAD_BoxProperty boxProperty)
        {
            if (boxProperty == null)
                return null;

            return new BoxProperty
            {
                PropertyDefinitionMasterId = boxProperty.PropertyDefinitionMasterID,
                PropertyType = boxProperty.PropertyType.MapToInternal(),
                TextValue = boxProperty.TextValue,
                DateTimeValue = boxProperty.DateTimeValue,
                DropdownValues = boxProperty.DropdownValue.MapToInternal(),
                PropertyName = boxProperty.PropertyName,
                IsEditable = boxProperty.IsEditable,
                IsEdited = boxProperty.IsEdited,
                RequiredForAssetTypes = boxProperty.RequiredForAssetTypes.MapToInternal()
            };
        }

        internal static CAD_BoxProperty MapToCadBoxProperty(this BoxProperty boxProperty)
        {
            if (boxProperty == null)
                return null;

            return new CAD_BoxProperty
            {
                PropertyDefinitionMasterID = boxProperty.PropertyDefinitionMasterId,
                PropertyType = boxProperty.PropertyType.MapToPririLor(),
                TextValue =  boxProperty.TextValue,
                DateTimeValue = boxProperty.DateTimeValue,
                DropdownValue = boxProperty.DropdownValues.MapToPririLor(),
                PropertyName = boxProperty.PropertyName,
                IsEditable = boxProperty.IsEditable,
                IsEdited = boxProperty.IsEdited,
                RequiredForAssetTypes = boxProperty.RequiredForAssetTypes.MapToPririLor()
            };
        }

        /// <summary>
        /// DummyString comes from GetPropertyValueAsString rather than from TextValue, so the
        /// outgoing text is whatever string form BoxProperty produces for its value. The edit
        /// flags, asset types and structured dropdown are not sent in this shape.
        /// </summary>
        internal static PririLorProperty MapToPririLorProperty(this BoxProperty boxProperty)
        {
            if (boxProperty == null)
                return null;

            return new PririLorProperty
            {
                PropertyDefinitionMasterID = boxProperty.PropertyDefinitionMasterId,
                PropertyType = boxProperty.PropertyType.MapToPririLor(),
                DummyString = boxProperty.GetPropertyValueAsString(),
                DummyDateTime = boxProperty.DateTimeValue,
                DropdownValues = boxProperty.DropdownValuesStrings,
                PropertyName = boxProperty.PropertyName
            };
        }
    }
}
