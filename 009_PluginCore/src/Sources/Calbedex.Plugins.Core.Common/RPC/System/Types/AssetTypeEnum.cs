namespace Calbedex.Plugins.Core.RPC
{
    public enum AssetTypeEnum
    {
        /// <summary>
        /// DMS Document asset in O&M module
        /// </summary>
        Document = 1,
        /// <summary>
        /// DMS Drawing asset in O&M module
        /// </summary>
        Drawing = 2,
        /// <summary>
        /// DMS Model asset in O&M module
        /// </summary>
        Model = 3,
        /// <summary>
        /// DMS Building asset in O&M module
        /// </summary>
        Building = 4,
        /// <summary>
        /// DMS Area asset in O&M module
        /// </summary>
        Area = 5,
    }
}
