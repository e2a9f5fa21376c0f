namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Supported plugin modules
	/// </summary>
	public enum CADModulesEnum
	{
		Comments = 1,
		Upload,
		ClashDetection,
		ModelSelection,
		ModelValidation
	}
}
