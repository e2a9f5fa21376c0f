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

	// The names under which the service description (_regenerate/Foundation.cs) fills a method row: its parameters,
	// its return type, one-way (no return value), its alias (Description), renamed (skipped by the generators), and
	// whether it is custom and comes with events.
	public System.Collections.Generic.List<MemberArgument> Parameters { get => Arguments; set => Arguments = value; }
	public FieldDescriptor ReturnType { get => Field; set => Field = value; }
	public bool IsOneWay { get => IsArray; set => IsArray = value; }
	public string Description { get => DefaultValue; set => DefaultValue = value; }
	public bool IsRenamed { get => IsHidden; set => IsHidden = value; }
	public bool IsCustom { get; set; }
	public bool IncludeEvents { get; set; }
}
