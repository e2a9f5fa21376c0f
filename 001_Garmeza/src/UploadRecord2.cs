using System.Text.RegularExpressions;
using Tekla.Structures.Dialog;
using DataType = Calbedex.Plugins.Tekla.Upload.DataType;

/// <summary>
/// Represents a row of un-parsed property data
/// </summary>
public struct UploadRecord2
{
	public string Name; // The name of the property
	public DataType Type; // The datatype of the property
	public string References; // References for the property
	public bool IsActive; // true if this property is the primary property
	public int Width; // The number of decimal places for decimal properties
	public int Order; // The number of significant numbers for decimal properties
	public dotdiaUnitTypes_e Unit; // The unit type for this property value
	public string Comment; // The possible values for this property, or null
	public string Notes; // The default value for this property.
								/// <summary>
								/// Constructor reading the values from a collection of regex matches
								/// </summary>
	public UploadRecord2(MatchCollection matchcol)
	{
		Name = GetMatchValue(ref matchcol, 0) ?? string.Empty;
		Type = DataTypeParser.ParseDataType(GetMatchValue(ref matchcol, 1));
		References = GetMatchValue(ref matchcol, 2);
		bool.TryParse(GetMatchValue(ref matchcol, 3), out IsActive);
		int.TryParse(GetMatchValue(ref matchcol, 4), out Width);
		int.TryParse(GetMatchValue(ref matchcol, 5), out Order);
		Unit = DataTypeParser.ParseUnitType(GetMatchValue(ref matchcol, 6), Name);
		Comment = GetMatchValue(ref matchcol, 7);
		Notes = GetMatchValue(ref matchcol, 8);
	}
	/// <summary>
	/// Constructor reading the values from individual strings
	/// </summary>
	public UploadRecord2(string PropName, string DT = null, string Refs = null, string IsPrim = null, string DecPlaces = null, string SigNums = null, string Unit = null, string Vals = null, string DefVal = null)
	{
		Name = PropName;
		Type = DataTypeParser.ParseDataType(DT);
		References = Refs;
		bool.TryParse(IsPrim, out IsActive);
		int.TryParse(DecPlaces, out Width);
		int.TryParse(SigNums, out Order);
		this.Unit = DataTypeParser.ParseUnitType(Unit, string.Empty);
		Comment = Vals;
		Notes = DefVal;
	}
	/// <summary>
	/// Method for getting the trimmed value of a match, or null if there is none
	/// </summary>
	private static string GetMatchValue(ref MatchCollection s, int index)
	{
		var i = index;
		if (i >= s.Count)
		{
			return null;
		}
		var groups = s[i];
		if (groups == null)
		{
			return null;
		}
		return groups.Value?.Trim();
	}
}
