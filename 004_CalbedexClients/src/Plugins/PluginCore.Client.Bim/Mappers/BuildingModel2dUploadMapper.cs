/*
 * Converts a 2D building model upload between the generated HTTP client type and the internal
 * model type, in both directions, through two extension methods. Each direction returns null for
 * null input and copies the drawing, level, discipline, mapped flag, elevation and scale values as
 * they are. The nested upload info, type, origin and two vectors are handed to their own
 * MapToInternal or MapToCommitFlow overloads. Origin, UVec and VVec stay null when the source
 * value is null instead of being mapped.
 */
using GeneratedHttpClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using InternalModel = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    /// <summary>
    /// Holds only the two stateless extension methods, so calls need no setup or order.
    /// </summary>
    internal static class BuildingModel2dUploadMapper
    {
        /// <summary>
        /// Reads each vector property once through the is var pattern and maps it only when it is
        /// not null. Type is mapped without any null check. UploadInfo uses a null-conditional
        /// call, so a null UploadInfo yields a null UploadInfo in the result.
        /// </summary>
        public static InternalModel.BuildingModel2dUpload? MapToInternal(
            this GeneratedHttpClient.BuildingModel2dUpload? buildingModel2dUpload)
            => buildingModel2dUpload != null
                ? new InternalModel.BuildingModel2dUpload
                {
                    UploadInfo = buildingModel2dUpload.UploadInfo?.MapToInternal(),
                    Type = buildingModel2dUpload.Type.MapToInternal(),
                    DrawingName = buildingModel2dUpload.DrawingName,
                    DrawingNumber = buildingModel2dUpload.DrawingNumber,
                    DrawingExternalId = buildingModel2dUpload.DrawingExternalId,
                    LevelExternalId = buildingModel2dUpload.LevelExternalId,
                    Discipline = buildingModel2dUpload.Discipline,
                    SubDiscipline = buildingModel2dUpload.SubDiscipline,
                    Mapped = buildingModel2dUpload.Mapped,
                    Origin = buildingModel2dUpload.Origin is var bu2DOrigin && bu2DOrigin != null
                        ? bu2DOrigin.MapToInternal()
                        : null,
                    UVec = buildingModel2dUpload.UVec is var bu2DUVec && bu2DUVec != null
                        ? bu2DUVec.MapToInternal()
                        : null,
                    VVec = buildingModel2dUpload.VVec is var bu2DVVec && bu2DVVec != null
                        ? bu2DVVec.MapToInternal()
                        : null,
                    OriginalElevation = buildingModel2dUpload.OriginalElevation,
                    Scale = buildingModel2dUpload.Scale,
                }
                : null;

        /// <summary>
        /// Reverses MapToInternal. Origin, UVec and VVec are unwrapped with .Value, so on the
        /// internal model they are nullable value types. The preceding null check keeps .Value from
        /// throwing when a value is absent.
        /// </summary>
        public static GeneratedHttpClient.BuildingModel2dUpload? MapToCommitFlow(
            this InternalModel.BuildingModel2dUpload? buildingModel2dUpload)
            => buildingModel2dUpload != null
                ? new GeneratedHttpClient.BuildingModel2dUpload
                {
                    UploadInfo = buildingModel2dUpload.UploadInfo?.MapToCommitFlow(),
                    Type = buildingModel2dUpload.Type.MapToCommitFlow(),
                    DrawingName = buildingModel2dUpload.DrawingName,
                    DrawingNumber = buildingModel2dUpload.DrawingNumber,
                    DrawingExternalId = buildingModel2dUpload.DrawingExternalId,
                    LevelExternalId = buildingModel2dUpload.LevelExternalId,
                    Discipline = buildingModel2dUpload.Discipline,
                    SubDiscipline = buildingModel2dUpload.SubDiscipline,
                    Mapped = buildingModel2dUpload.Mapped,
                    Origin = buildingModel2dUpload.Origin is var bu2DOrigin && bu2DOrigin != null
                        ? bu2DOrigin.Value.MapToCommitFlow()
                        : null,
                    UVec = buildingModel2dUpload.UVec is var bu2DUVec && bu2DUVec != null
                        ? bu2DUVec.Value.MapToCommitFlow()
                        : null,
                    VVec = buildingModel2dUpload.VVec is var bu2DVVec && bu2DVVec != null
                        ? bu2DVVec.Value.MapToCommitFlow()
                        : null,
                    OriginalElevation = buildingModel2dUpload.OriginalElevation,
                    Scale = buildingModel2dUpload.Scale,
                }
                : null;
    }
}
