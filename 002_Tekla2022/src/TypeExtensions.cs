/*
 * Gives short extension-method names for common System.Type reflection checks and member lookups,
 * each passing straight through to the matching Type member.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class TypeExtensions
{
	public static bool IsClassType(this Type type)
	{
		return type.IsClass;
	}

	public static bool IsGenericConstruct(this Type type)
	{
		return type.IsGenericType;
	}

	public static bool IsEnumType(this Type type)
	{
		return type.IsEnum;
	}

	public static bool IsArrayType(this Type type)
	{
		return type.IsArray;
	}

	/// <summary>
	/// False for nested types, even public nested ones, because Type.IsPublic covers only top-level
	/// types.
	/// </summary>
	public static bool IsPublicType(this Type type)
	{
		return type.IsPublic;
	}

	/// <summary>
	/// A non-generic type has an empty argument array, so index 0 throws IndexOutOfRangeException.
	/// </summary>
	public static Type FirstGenericArgument(this Type type)
	{
		return type.GetGenericArguments()[0];
	}

	/// <summary>
	/// Returns public instance properties, including inherited ones; static properties are left
	/// out.
	/// </summary>
	public static IEnumerable<PropertyInfo> GetPublicProperties(this Type type)
	{
		return type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
	}

	public static IEnumerable<FieldInfo> GetPublicFields(this Type type)
	{
		return type.GetFields(BindingFlags.Instance | BindingFlags.Public);
	}
}
