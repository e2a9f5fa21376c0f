/*
 * Extension methods converting local models into the upload client's types, one for the CAD
 * program enum and one for uncommitted model records.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;

internal static class CadProgramMapping
{
    public static BuildingApiClient.CadProgramEnum ToCadProgramType(this CadProgram cadProgram)
    {
        // Each of the four known programs maps to its matching client value; any other value
        // becomes Unknown.
        switch (cadProgram)
        {
            case CadProgram.ArchiCad:
                return BuildingApiClient.CadProgramEnum.ArchiCAD;
            case CadProgram.Navisworks:
                return BuildingApiClient.CadProgramEnum.Navisworks;
            case CadProgram.Revit:
                return BuildingApiClient.CadProgramEnum.Revit;
            case CadProgram.Tekla:
                return BuildingApiClient.CadProgramEnum.Tekla;
            default:
                return BuildingApiClient.CadProgramEnum.Unknown;
        }
    }
}

internal static class UncommittedModelMapping
{
    public static StampedValue ToUploadedModel(this BuildingApiClient.UncommittedModelInfo modelInfoDto)
    {
        // A null record maps to null; otherwise its id becomes the ticks and its upload date the
        // timestamp.
        if (modelInfoDto == null)
        {
            return null;
        }

        var result = new StampedValue();
        result.SetTicks(modelInfoDto.Id);
        result.SetTimestamp(modelInfoDto.UploadedDate);
        return result;
    }
}
