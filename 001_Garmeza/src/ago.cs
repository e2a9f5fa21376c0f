using System.Collections.Generic;
using System.Web;

internal sealed class ReportRow
{
	public string Name;
	public System.Collections.Generic.List<MemberArgument> Arguments;
	public bool IsOptional;
	public bool IsArray;
	public FieldDescriptor Field;
	public string DefaultValue;
	public bool IsStatic;
	public bool IsHidden;
}
