namespace PluginCore.RPC
{
    /// <summary>
    /// The type of BOX application the user is working with
    /// </summary>
    public enum ViewSiteApplicationTypeEnum
    {
        Unknown = 0,
        CalbedexQA = 1,
        CalbedexBV = 2,
        CalbedexFM = 3,
        CalbedexBP = 4,
        CalbedexFreeBIM = 5
    }
}
