internal static class BuildingInfoMapper
{
    /// <summary>
    /// Helper method to transpose FmBuildingInfo into a mutable class we can use UI and addin.
    /// </summary>
    /// <param name="info"> Original info from the Framework. </param>
    /// <returns>
    /// Mutable object for the legacy UI requirements.
    /// </returns>
    public static ModelInfo ToBuildingModel(this mm.FmBuildingInfo info)
    {
        if (info == null)
        {
            return null;
        }
        ModelInfo model = new ModelInfo();
        model.SetId(info.Location);
        model.SetCode(info.Estate);
        model.Name = info.Name;
        model.SetComment(info.Address);
        model.SetVersion(info.MasterId);
        model.SetTotalBytes(info.BimBuildingBaseId);
        return model;
    }
}
