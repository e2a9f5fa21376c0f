/*
 * Converts an ItemMetadata into the building API's 2D model upload object. Each getter's value is
 * copied onto one upload property, and the vector values are converted with Vector3Extensions.
 */
using System;

internal static class UploadMapping
{
    public static BuildingApiClient.BuildingModel2dUpload ToBuildingModel2dUpload(this ItemMetadata @this)
    {
        // A null source gives a null upload instead of an exception, so callers must check the
        // result.
        if (@this == null)
            return null;

        // UploadInfo stays null when Model is null. Origin, UVec and VVec are filled only when the
        // min, max and default values are Vector3D; any other type is dropped rather than
        // converted.
        return new BuildingApiClient.BuildingModel2dUpload()
        {
            UploadInfo = @this.Model == null ? null : UploadInfoMapper.ToUploadInfo(@this.Model),
            Type = DrawingTypeExtensions.ToDrawingTypeEnum(@this.GetConfig()),
            DrawingNumber = @this.GetLabel(),
            DrawingName = @this.GetTitle(),
            DrawingExternalId = @this.GetCategory(),
            LevelExternalId = @this.GetDescription(),
            Discipline = @this.GetUnit(),
            SubDiscipline = @this.GetFormat(),
            Mapped = @this.GetEnabled(),
            Origin = @this.GetMinValue() is Vector3D origin ? Vector3Extensions.ToUploadVec3(origin) : null,
            UVec = @this.GetMaxValue() is Vector3D uVec ? Vector3Extensions.ToUploadVec3(uVec) : null,
            VVec = @this.GetDefaultValue() is Vector3D vVec ? Vector3Extensions.ToUploadVec3(vVec) : null,
            OriginalElevation = @this.GetMinimum(),
            Scale = @this.GetMaximum(),
        };
    }
}
