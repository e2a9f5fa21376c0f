namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Calbedex client Modules
    /// </summary>
    public enum CADModulesEnum
    {
        /// <summary>
        /// Comments
        /// </summary>
        Comments = 1,
        /// <summary>
        /// Upload like File commit
        /// </summary>
        Upload = 2,
        /// <summary>
        /// Clash detection
        /// </summary>
        ClashDetection = 3,
        /// <summary>
        /// Model Selection UI
        /// </summary>
        ModelSelection = 4,
        /// <summary>
        /// Plugin Model Validation UI
        /// </summary>
        ModelValidation = 5,
    }
}
