internal static class PrintOptionsMapper
{
    /// <summary>
    /// A null root gives null. Grid lines and rooms are both switched on by the same GetShowDetails
    /// value.
    /// </summary>
    internal static ViewOptions ToPrintOptions(this SnapshotRoot root)
    {
        if (root == null) return null;

        ViewOptions info = new ViewOptions();
        info.File = BuildingModelMapper.ToBuildingModel(root.Building);
        info.OnlySurroundings = root.GetOnlySurroundings();
        info.EnableGridlines = root.GetShowDetails();
        info.EnableRooms = root.GetShowDetails();

        return info;
    }
}
