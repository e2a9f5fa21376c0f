/*
 * Build roles whose serialized names are the EnumMember strings Build_Admin and Build_Service, not
 * the numbers 0 and 1.
 */
using System.Web;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal enum BuildRole
{
	[System.Runtime.Serialization.EnumMember(Value = @"Build_Admin")]
	Build_Admin=0,
	[System.Runtime.Serialization.EnumMember(Value = @"Build_Service")]
	Build_Service=1,
}
