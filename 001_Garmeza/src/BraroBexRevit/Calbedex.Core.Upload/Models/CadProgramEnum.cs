namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Supported CAD programs
	/// </summary>
	public enum CADProgramEnum
	{
		Revit = 1,
		ArchiCAD = 2,
		Navisworks = 3,
		Tekla = 4
	}
}
