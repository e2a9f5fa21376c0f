/*
 * Maps service property types onto the three internal kinds Text, Date and List, and back. The
 * inbound direction loses detail: Date and DateTime both become Date, Enum and MultiSelectList
 * both become List, and every other listed value, Invalid included, becomes Text. The outbound
 * direction picks one service value per kind, so DateTime comes back as Date and MultiSelectList
 * comes back as Enum. A value outside the listed cases throws UnknownEnumMappingException in
 * either direction, so an unmapped value is never guessed.
 */
using System;
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    using Calbedex.Plugins.Core.Client.Build.Models;
    internal static class PropertyTypeMapper
    {
        internal static PropertyType MapToInternal(this PropertyTypeEnum propertyType)
        {
            switch (propertyType)
            {
                // Both date variants collapse into Date, so the difference between date and
                // date-time does not survive the round trip.
                case PropertyTypeEnum.Date:
                case PropertyTypeEnum.DateTime:
                    return PropertyType.Date;
                // Single-choice and multi-select lists are not told apart internally.
                case PropertyTypeEnum.Enum:
                case PropertyTypeEnum.MultiSelectList:
                    return PropertyType.List;
                // Everything from here down falls back to Text, including numbers, booleans,
                // people and Invalid. A service value missing from this list reaches the default
                // case and throws instead of silently becoming Text.
                case PropertyTypeEnum.Text:
                case PropertyTypeEnum.Invalid:
                case PropertyTypeEnum.Integer:
                case PropertyTypeEnum.Float:
                case PropertyTypeEnum.Boolean:
                case PropertyTypeEnum.Color:
                case PropertyTypeEnum.BIMRoomProperty:
                case PropertyTypeEnum.Timespan:
                case PropertyTypeEnum.Document:
                case PropertyTypeEnum.Company:
                case PropertyTypeEnum.Zone:
                case PropertyTypeEnum.Note:
                case PropertyTypeEnum.User:
                case PropertyTypeEnum.Signature:
                case PropertyTypeEnum.Conditional:
                case PropertyTypeEnum.Person:
                case PropertyTypeEnum.MultiSelectPerson:
                case PropertyTypeEnum.ProjectCompany:
                case PropertyTypeEnum.BimElementProperty:
                case PropertyTypeEnum.ESPDDocument:
                case PropertyTypeEnum.RoomProperty:
                case PropertyTypeEnum.Severity:
                case PropertyTypeEnum.SafetyCategory:
                case PropertyTypeEnum.SafetySubcategory:
                case PropertyTypeEnum.Delimiter:
                case PropertyTypeEnum.SoldUnitObservation:
                case PropertyTypeEnum.URL:
                case PropertyTypeEnum.ZoneProperty:
                case PropertyTypeEnum.MultiSelectProjectCompany:
                case PropertyTypeEnum.Long:
                case PropertyTypeEnum.SnowflakeID:
                    return PropertyType.Text;
                default:
                    throw new UnknownEnumMappingException(propertyType);
            }
        }

        /// <summary>
        /// Picks one representative service value for each internal kind, such as List giving Enum.
        /// </summary>
        internal static PropertyTypeEnum MapToPririLor(this PropertyType propertyType)
        {
            switch (propertyType)
            {
                case PropertyType.Text:
                    return PropertyTypeEnum.Text;
                case PropertyType.Date:
                    return PropertyTypeEnum.Date;
                case PropertyType.List:
                    return PropertyTypeEnum.Enum;
                // Reached only for a PropertyType value not listed above, for example an integer
                // cast to the enum.
                default:
                    throw new UnknownEnumMappingException(propertyType);
            }
        }
    }
}
