namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Serializable dropdown for C# "bridge"
    /// </summary>
    public class CAD_DropdownEntry
    {
        /// <summary>
        /// Key or ID
        /// </summary>
        public string Key { get; set; } = "";

        /// <summary>
        /// Human-readable display value for a selectable value
        /// </summary>
        public string DisplayValue { get; set; } = "";

        public string Details { get; set; } = "";

        public string Id { get; set; } = "";
    }
}
