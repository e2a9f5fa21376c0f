/// <summary>
/// Converts site restrictions from the building API into a ViewSettings object, passing each of the
/// nine restriction values to one setter in the pairing the code lists.
/// </summary>
internal static class SiteRestrictionMapper
{
    public static ViewSettings ToSiteLimits(this BuildingApiClient.SiteRestrictions restrictions)
    {
        // A null restrictions object yields null rather than default settings, so callers must
        // check the result.
        if (restrictions == null)
        {
            return null;
        }
        ViewSettings settings = new ViewSettings();
        settings.SetColumns(restrictions.MaxBuildingPolygons);
        settings.SetRows(restrictions.UsedBuildingPolygons);
        settings.SetOffset(restrictions.MaxDrawings);
        settings.SetScale(restrictions.UsedDrawings);
        settings.SetShowGrid(restrictions.HasElements);
        settings.SetShowLabels(restrictions.Surroundings);
        settings.SetShowLegend(restrictions.Rooms);
        settings.SetSnap(restrictions.Gridlines);
        settings.SetAnimate(restrictions.LevelsAllowed);
        return settings;
    }
}
