namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Defines the levels for Field user boxes
	/// Can be compared and sorted by the user level user model
	/// None = 0,
	/// FieldBasic = 1,
	/// FieldStandard = 2,
	/// FieldPro = 3,
	/// </summary>
	public enum FieldLevelEnum
	{
		FieldLegacy = -1,
		None,
		FieldBasic,
		FieldStandard,
		FieldPro
	}
}
