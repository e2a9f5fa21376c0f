/*
 * Converts a ViewOptions into a BuildingModel2dUpload through an extension method, copying each
 * getter into one upload field and mapping the target through DrawingTypeMapper. Null options
 * yield null, and an absent root or point gives a null field instead of a conversion.
 */
using System;

internal static class BuildingModel2dMapper
{
    public static BuildingApiClient.BuildingModel2dUpload ToBuildingModel2d(this ViewOptions options)
    {
        if (options == null)
        {
            return null;
        }

        return new BuildingApiClient.BuildingModel2dUpload
        {
            UploadInfo = ((options.Root != null) ? UploadInfoExtensions.ToUploadInfo(options.Root) : null),
            Type = DrawingTypeMapper.ToDrawingType(options.GetTarget()),
            DrawingName = options.GetTitle(),
            DrawingNumber = options.GetDescription(),
            DrawingExternalId = options.GetCategory(),
            LevelExternalId = options.GetReference(),
            Discipline = options.GetStatus(),
            SubDiscipline = options.GetComment(),
            Mapped = options.IsVisible(),
            Origin = ((options.GetStartPoint() != null) ? ModelVectorExtensions.ToUploadVec3(options.GetStartPoint().GetValueOrDefault()) : null),
            UVec = ((options.GetEndPoint() != null) ? ModelVectorExtensions.ToUploadVec3(options.GetEndPoint().GetValueOrDefault()) : null),
            VVec = ((options.GetOrigin() != null) ? ModelVectorExtensions.ToUploadVec3(options.GetOrigin().GetValueOrDefault()) : null),
            OriginalElevation = options.GetMinValue(),
            Scale = options.GetMaxValue()
        };
    }
}
