/*
 * Converts building model records between the generated clients and the internal models. Inbound
 * mapping picks the internal type by source: CadPluginsClient data becomes
 * ViewBuildingModelCommitFlow, and CADClient data becomes ViewBuildingModelBimEntry. Both are
 * returned as IBimBuildingModel, so a caller who wants to send a model back must cast it to the
 * matching concrete type before calling MapToCommitFlow or MapToBimEntry. Nested values such as
 * uncommitted-model info, drawing info, main upload and file type are handed to their own mapper
 * extensions, and null input returns null.
 */
using System;
using Calbedex.Plugins.Core.Client.Bim.Interfaces;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ViewBuildingModelMapper
    {
        public static IBimBuildingModel MapToInternal(this GeneratedClients.CadPluginsClient.ViewBuildingModel viewBuildingModel)
        {
            if (viewBuildingModel == null)
            {
                return null;
            }

            // UncommittedModelInfo uses ?. although its mapper already returns null for null, so
            // either form gives null when none is present.
            return new Models.ViewBuildingModelCommitFlow
            {
                Id = viewBuildingModel.Id,
                ModelExternalId = viewBuildingModel.ModelExternalId,
                FileName = viewBuildingModel.FileName,
                UploadDate = viewBuildingModel.UploadDate,
                PackagePath = viewBuildingModel.PackagePath,
                GeometrySelection = viewBuildingModel.GeometrySelection,
                FileExternalId = viewBuildingModel.FileExternalId,
                UncommittedModelInfo = viewBuildingModel.UncommittedModelInfo?.MapToInternal(),
                BoundingVolume = viewBuildingModel.BoundingVolume,
                BuildingId = viewBuildingModel.BuildingId,
                DrawingInfo = viewBuildingModel.DrawingInfo.MapToInternal()
            };
        }

        public static IBimBuildingModel MapToInternal(this GeneratedClients.CADClient.ViewBuildingModel viewBuildingModel)
        {
            if (viewBuildingModel == null)
            {
                return null;
            }

            // A missing UploadedDate becomes DateTime.MinValue, and MapToBimEntry writes that
            // value back as a real date. A null date read in and sent out therefore returns as
            // DateTime.MinValue rather than null.
            return new Models.ViewBuildingModelBimEntry
            {
                Id = viewBuildingModel.ID,
                ExternalId = viewBuildingModel.ExternalID,
                FileName = viewBuildingModel.FileName,
                UploadDate = viewBuildingModel.UploadedDate ?? DateTime.MinValue,
                Surroundings = viewBuildingModel.Surroundings,
                BuildingId = viewBuildingModel.BuildingID,
                Name = viewBuildingModel.Name,
                MainUpload = viewBuildingModel.MainUpload?.MapToInternal(),
                FileType = viewBuildingModel.FileType.MapToInternal()
            };
        }

        /// <summary>
        /// UncommittedModelInfo is mapped without ?. here. This still works for null because
        /// extension methods are static calls and that mapper returns null for null input.
        /// </summary>
        public static GeneratedClients.CadPluginsClient.ViewBuildingModel MapToCommitFlow(this Models.ViewBuildingModelCommitFlow viewBuildingModel)
        {
            if (viewBuildingModel == null)
            {
                return null;
            }

            return new GeneratedClients.CadPluginsClient.ViewBuildingModel
            {
                Id = viewBuildingModel.Id,
                ModelExternalId = viewBuildingModel.ModelExternalId,
                FileName = viewBuildingModel.FileName,
                UploadDate = viewBuildingModel.UploadDate,
                PackagePath = viewBuildingModel.PackagePath,
                GeometrySelection = viewBuildingModel.GeometrySelection,
                FileExternalId = viewBuildingModel.FileExternalId,
                UncommittedModelInfo = viewBuildingModel.UncommittedModelInfo.MapToCommitFlow(),
                BoundingVolume = viewBuildingModel.BoundingVolume,
                BuildingId = viewBuildingModel.BuildingId,
                DrawingInfo = viewBuildingModel.DrawingInfo.MapToCommitFlow()
            };
        }

        /// <summary>
        /// BuildingId ?? 0 sends 0 when the internal building id is unset, so an unset building and
        /// building 0 look the same on the CADClient side.
        /// </summary>
        public static GeneratedClients.CADClient.ViewBuildingModel MapToBimEntry(this Models.ViewBuildingModelBimEntry viewBuildingModel)
        {
            if (viewBuildingModel == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.ViewBuildingModel
            {
                ID = viewBuildingModel.Id,
                ExternalID = viewBuildingModel.ExternalId,
                FileName = viewBuildingModel.FileName,
                UploadedDate = viewBuildingModel.UploadDate,
                Surroundings = viewBuildingModel.Surroundings,
                BuildingID = viewBuildingModel.BuildingId ?? 0,
                Name = viewBuildingModel.Name,
                MainUpload = viewBuildingModel.MainUpload?.MapToBimEntry(),
                FileType = viewBuildingModel.FileType.MapToBimEntry()
            };
        }
    }
}
