/*
 * Handles two separate internal drawing-info models. DrawingInfoCommitFlow carries only name,
 * number and external id and pairs with CadPluginsClient.DrawingInfo. DrawingInfoBimEntry carries
 * identifiers, placement vectors, classification, type and scale and pairs with
 * CADClient.DrawingInfo. Each pair has an inbound and an outbound method, and each returns null
 * for null input. Vectors are delegated to Double3Mapper and Type to DrawingTypeMapper, so an
 * exception from either aborts the whole mapping.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class DrawingInfoMapper
    {
        /// <summary>
        /// Only three string-like fields cross this boundary; everything else about the drawing
        /// lives on the BIM-entry model.
        /// </summary>
        public static DrawingInfoCommitFlow MapToInternal(
            this GeneratedClients.CadPluginsClient.DrawingInfo drawingInfo)
        {
            if (drawingInfo == null)
            {
                return null;
            }

            return new DrawingInfoCommitFlow
            {
                DrawingName = drawingInfo.DrawingName,
                DrawingNumber = drawingInfo.DrawingNumber,
                DrawingExternalId = drawingInfo.DrawingExternalId
            };
        }

        public static DrawingInfoBimEntry MapToInternal(
            this GeneratedClients.CADClient.DrawingInfo drawingInfo)
        {
            if (drawingInfo == null)
            {
                return null;
            }

            // The property names change casing between the wire and internal types (ExternalID
            // becomes ExternalId, LevelExternalID becomes LevelExternalId), so a rename on either
            // side has to be mirrored here and in MapToBimEntry.
            return new DrawingInfoBimEntry
            {
                ExternalId = drawingInfo.ExternalID,
                LevelExternalId = drawingInfo.LevelExternalID,
                Name = drawingInfo.Name,
                DrawingNumber = drawingInfo.DrawingNumber,
                Origin = drawingInfo.Origin?.MapToInternal(),
                UVec = drawingInfo.UVec?.MapToInternal(),
                VVec = drawingInfo.VVec?.MapToInternal(),
                Mapped = drawingInfo.Mapped,
                Discipline = drawingInfo.Discipline,
                SubDiscipline = drawingInfo.SubDiscipline,
                OriginalElevation = drawingInfo.OriginalElevation,
                Type = drawingInfo.Type.MapToInternal(),
                Scale = drawingInfo.Scale
            };
        }

        public static GeneratedClients.CadPluginsClient.DrawingInfo MapToCommitFlow(
            this DrawingInfoCommitFlow drawingInfo)
        {
            if (drawingInfo == null)
            {
                return null;
            }

            // This is the exact inverse of the commit-flow MapToInternal, so a round trip
            // preserves all three fields.
            return new GeneratedClients.CadPluginsClient.DrawingInfo
            {
                DrawingName = drawingInfo.DrawingName,
                DrawingNumber = drawingInfo.DrawingNumber,
                DrawingExternalId = drawingInfo.DrawingExternalId
            };
        }

        public static GeneratedClients.CADClient.DrawingInfo MapToBimEntry(
            this DrawingInfoBimEntry drawingInfo)
        {
            if (drawingInfo == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.DrawingInfo
            {
                ExternalID = drawingInfo.ExternalId,
                LevelExternalID = drawingInfo.LevelExternalId,
                Name = drawingInfo.Name,
                DrawingNumber = drawingInfo.DrawingNumber,
                Origin = drawingInfo.Origin?.MapToBimEntry(),
                UVec = drawingInfo.UVec?.MapToBimEntry(),
                VVec = drawingInfo.VVec?.MapToBimEntry(),
                Mapped = drawingInfo.Mapped,
                Discipline = drawingInfo.Discipline,
                SubDiscipline = drawingInfo.SubDiscipline,
                OriginalElevation = drawingInfo.OriginalElevation,
                Type = drawingInfo.Type.MapToBimEntry(),
                Scale = drawingInfo.Scale
            };
        }
    }
}
