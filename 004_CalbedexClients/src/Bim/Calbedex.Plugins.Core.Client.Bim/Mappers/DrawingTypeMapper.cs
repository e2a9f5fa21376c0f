/*
 * Translates drawing-type enums between the internal DrawingType and the enums of the two
 * generated clients using explicit switches. Members are matched by name, not by numeric value, so
 * the enums may order their members differently. Any unlisted value, including an undefined
 * integer cast to the enum type, throws UnknownEnumMappingException instead of being defaulted.
 * The CadPluginsClient pair maps ten values in both directions, including Document. The CADClient
 * pair accepts nine values inbound and rejects Document outbound.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class DrawingTypeMapper
    {
        /// <summary>
        /// Commit-flow inbound. Each of the ten named values maps to the internal member with the
        /// same name.
        /// </summary>
        public static DrawingType MapToInternal(
            this GeneratedClients.CadPluginsClient.DrawingTypeEnum drawingType)
        {
            switch (drawingType)
            {
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.Drawing:
                    return DrawingType.Drawing;
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.FloorPlan:
                    return DrawingType.FloorPlan;
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.CeilingPlan:
                    return DrawingType.CeilingPlan;
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.EngineeringPlan:
                    return DrawingType.EngineeringPlan;
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.AreaPlan:
                    return DrawingType.AreaPlan;
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.Elevation:
                    return DrawingType.Elevation;
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.Section:
                    return DrawingType.Section;
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.Detail:
                    return DrawingType.Detail;
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.Sheet:
                    return DrawingType.Sheet;
                // Document is accepted here, unlike in the CADClient inbound overload, which has
                // no such case.
                case GeneratedClients.CadPluginsClient.DrawingTypeEnum.Document:
                    return DrawingType.Document;
                default:
                    // The exception receives the unmapped value. For example, (DrawingTypeEnum)99
                    // lands here instead of silently becoming Drawing.
                    throw new UnknownEnumMappingException(drawingType);
            }
        }

        /// <summary>
        /// BIM-entry inbound. It covers nine values and has no Document case, so any other value of
        /// the CADClient enum throws.
        /// </summary>
        public static DrawingType MapToInternal(this GeneratedClients.CADClient.DrawingTypeEnum drawingType)
        {
            switch (drawingType)
            {
                case GeneratedClients.CADClient.DrawingTypeEnum.Drawing:
                    return DrawingType.Drawing;
                case GeneratedClients.CADClient.DrawingTypeEnum.FloorPlan:
                    return DrawingType.FloorPlan;
                case GeneratedClients.CADClient.DrawingTypeEnum.CeilingPlan:
                    return DrawingType.CeilingPlan;
                case GeneratedClients.CADClient.DrawingTypeEnum.EngineeringPlan:
                    return DrawingType.EngineeringPlan;
                case GeneratedClients.CADClient.DrawingTypeEnum.AreaPlan:
                    return DrawingType.AreaPlan;
                case GeneratedClients.CADClient.DrawingTypeEnum.Elevation:
                    return DrawingType.Elevation;
                case GeneratedClients.CADClient.DrawingTypeEnum.Section:
                    return DrawingType.Section;
                case GeneratedClients.CADClient.DrawingTypeEnum.Detail:
                    return DrawingType.Detail;
                case GeneratedClients.CADClient.DrawingTypeEnum.Sheet:
                    return DrawingType.Sheet;
                default:
                    // This default catches every CADClient value other than the nine listed above.
                    throw new UnknownEnumMappingException(drawingType);
            }
        }

        /// <summary>
        /// Mirror of the first overload. Each of the ten values survives a round trip through
        /// MapToInternal unchanged.
        /// </summary>
        public static GeneratedClients.CadPluginsClient.DrawingTypeEnum MapToCommitFlow(this DrawingType drawingType)
        {
            switch (drawingType)
            {
                case DrawingType.Drawing:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.Drawing;
                case DrawingType.FloorPlan:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.FloorPlan;
                case DrawingType.CeilingPlan:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.CeilingPlan;
                case DrawingType.EngineeringPlan:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.EngineeringPlan;
                case DrawingType.AreaPlan:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.AreaPlan;
                case DrawingType.Elevation:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.Elevation;
                case DrawingType.Section:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.Section;
                case DrawingType.Detail:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.Detail;
                case DrawingType.Sheet:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.Sheet;
                case DrawingType.Document:
                    return GeneratedClients.CadPluginsClient.DrawingTypeEnum.Document;
                default:
                    throw new UnknownEnumMappingException(drawingType);
            }
        }

        /// <summary>
        /// BIM-entry outbound. It accepts nine of the internal values and throws for every other
        /// value.
        /// </summary>
        public static GeneratedClients.CADClient.DrawingTypeEnum MapToBimEntry(this DrawingType drawingType)
        {
            switch (drawingType)
            {
                case DrawingType.Drawing:
                    return GeneratedClients.CADClient.DrawingTypeEnum.Drawing;
                case DrawingType.FloorPlan:
                    return GeneratedClients.CADClient.DrawingTypeEnum.FloorPlan;
                case DrawingType.CeilingPlan:
                    return GeneratedClients.CADClient.DrawingTypeEnum.CeilingPlan;
                case DrawingType.EngineeringPlan:
                    return GeneratedClients.CADClient.DrawingTypeEnum.EngineeringPlan;
                case DrawingType.AreaPlan:
                    return GeneratedClients.CADClient.DrawingTypeEnum.AreaPlan;
                case DrawingType.Elevation:
                    return GeneratedClients.CADClient.DrawingTypeEnum.Elevation;
                case DrawingType.Section:
                    return GeneratedClients.CADClient.DrawingTypeEnum.Section;
                case DrawingType.Detail:
                    return GeneratedClients.CADClient.DrawingTypeEnum.Detail;
                case DrawingType.Sheet:
                    return GeneratedClients.CADClient.DrawingTypeEnum.Sheet;
                // Document shares the default label, so DrawingType.Document throws here instead
                // of mapping. This also causes DrawingInfoMapper.MapToBimEntry to fail for such
                // drawings.
                case DrawingType.Document:
                default:
                    throw new UnknownEnumMappingException(drawingType);
            }
        }
    }
}
