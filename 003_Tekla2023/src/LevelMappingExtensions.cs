/// <summary>
/// Converts a level mapping to an UploadPlan, or returns null for null input, turning its levels
/// into files and its elevation mappings into folders.
/// </summary>
internal static class LevelMappingExtensions
{
    public static UploadPlan ToModel(this Allocation.LevelMapping levelMapping)
    {
        if (levelMapping == null)
        {
            return null;
        }
        UploadPlan plan = new UploadPlan();
        // A missing list is passed on as null, not as an empty list.
        plan.SetFiles(levelMapping.Levels?.ConvertAll((Allocation.ViewLevel level) => bbn.nxq(level)));
        plan.SetFolders(levelMapping.ElevationMappings?.ConvertAll((Allocation.ResponseLevelsElevationMapping mapping) => bbe.nvf(mapping)));
        return plan;
    }
}
