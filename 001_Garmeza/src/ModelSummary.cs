/*
 * Named summary with type bindings, a return binding, generic and nullable flags and a
 * description.
 */
using System.Collections.Generic;
using System.Web;

internal sealed class ModelSummary
{
	public string Name;
	public System.Collections.Generic.List<TypeBinding> Bindings;
	public bool IsGeneric;
	public bool IsNullable;
	public TypeBinding ReturnType;
	public string Description;
}
