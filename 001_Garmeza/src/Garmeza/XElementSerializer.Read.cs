using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

internal partial class XElementSerializer
{
	/// <summary>A value in the XML could not be read as the type asked for.</summary>
	internal sealed class InvalidValueException : Exception
	{
		public InvalidValueException(string message) : base(message)
		{
		}
	}

	/// <summary>A value that has no default is missing from the XML.</summary>
	internal sealed class RequiredValueException : Exception
	{
		public RequiredValueException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Reads the value called name of the given type from element: the reverse of WriteValue. Simple values are attributes
	/// (dates as Unix milliseconds, enums as "number:name", bytes as Base64, lists of numbers as one attribute),
	/// objects, lists and arrays are child elements. defaultValue is DBNull (GetDbNull) when the value is required.
	/// </summary>
	public object ReadValue(Type type, string name, object defaultValue, XElement element, string ownerName, IResourceReader resources)
	{
		bool required = defaultValue is DBNull;
		Type underlying = Nullable.GetUnderlyingType(type);
		Type valueType = underlying ?? type;

		if (IsCompactList(type) && element.Attribute(name) != null)
		{
			return ConvertValue(type, ReadCompactList(type, element, name));
		}

		if (type == typeof(Stream))
		{
			Stream stream = resources != null ? resources.OpenStream(element, name) : ReadStream(element, name, required ? null : (Stream)defaultValue);
			return ConvertValue(type, stream ?? (required ? null : defaultValue as Stream));
		}

		if (type == typeof(byte[]))
		{
			byte[] bytes = resources != null ? resources.ReadBytes(element, name) : ReadBytes(element, name, required ? null : (byte[])defaultValue);
			return ConvertValue(type, bytes ?? (required ? null : defaultValue as byte[]));
		}

		if (type != typeof(string) && (type.IsArray || (TypeExtensions.IsClassType(type) && FindParser(type) == null)))
		{
			object childObject = ReadObject(type, name, element, ownerName, !required, resources);
			if (childObject == null && !required && element.Element(name) == null)
			{
				return defaultValue;
			}
			return ConvertValue(type, childObject);
		}

		XAttribute attribute = element.Attribute(name);
		if (attribute == null)
		{
			if (required)
			{
				throw new RequiredValueException(GetElementPath(element, name));
			}
			return defaultValue;
		}

		string text = attribute.Value;
		if (text == string.Empty && (underlying != null || !valueType.IsValueType))
		{
			return null;
		}

		object value;
		if (valueType == typeof(string))
		{
			value = text;
		}
		else if (valueType == typeof(bool))
		{
			value = GetBoolValue(element, name, null);
		}
		else if (valueType == typeof(int))
		{
			value = GetIntValue(element, name, null);
		}
		else if (valueType == typeof(long))
		{
			value = GetLongValue(element, name, null);
		}
		else if (valueType == typeof(uint))
		{
			value = GetUIntValue(element, name, null);
		}
		else if (valueType == typeof(double))
		{
			value = GetDoubleValue(element, name, null);
		}
		else if (valueType == typeof(float))
		{
			value = ParseValue(element, name, s => float.Parse(s, CultureInfo.InvariantCulture));
		}
		else if (valueType == typeof(DateTime))
		{
			DateTime? date = GetUnixDateTime(element, name, null);
			if (!date.HasValue && underlying == null)
			{
				throw new InvalidValueException(GetElementPath(element, name));
			}
			value = date;
		}
		else if (valueType == typeof(DateTimeOffset))
		{
			value = ParseValue(element, name, s => DateTimeOffset.Parse(s, CultureInfo.InvariantCulture));
		}
		else if (valueType == typeof(Guid))
		{
			value = ParseValue(element, name, s => Guid.Parse(s));
		}
		else if (TypeExtensions.IsEnumType(valueType))
		{
			value = ParseValue(element, name, s => ParseEnumValue(valueType, s));
		}
		else
		{
			MethodInfo parser = FindParser(valueType);
			if (parser == null)
			{
				throw new InvalidValueException(ResourceStrings.LookupString(-337286016) + type.ToString() + ResourceStrings.LookupString(-337318070) + ownerName);
			}
			value = ParseValue(element, name, s => parser.Invoke(null, new object[] { s }));
		}
		return ConvertValue(type, value);
	}

	/// <summary>A public static Parse(string) of the type (the vector, matrix and id types write themselves with ToString).</summary>
	private static MethodInfo FindParser(Type type)
	{
		MethodInfo method = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
		return method != null && method.ReturnType == type ? method : null;
	}

	private static Type GetListItemType(Type type)
	{
		if (type.IsArray)
		{
			return type.GetElementType();
		}
		if (TypeExtensions.IsGenericType(type) && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			return TypeExtensions.GetFirstGenericArgument(type);
		}
		return null;
	}

	private bool IsCompactList(Type type)
	{
		Type item = GetListItemType(type);
		return compactArrays && item != null && (item == typeof(int) || item == typeof(float) || item == typeof(double) || item == typeof(LongId));
	}

	private object ReadCompactList(Type type, XElement element, string name)
	{
		Type item = GetListItemType(type);
		string text = element.Attribute(name).Value;
		try
		{
			if (item == typeof(int))
			{
				return ParseList(text, (s, culture) => int.Parse(s, culture), type.IsArray);
			}
			if (item == typeof(float))
			{
				return ParseList(text, (s, culture) => float.Parse(s, culture), type.IsArray);
			}
			if (item == typeof(double))
			{
				return ParseList(text, (s, culture) => double.Parse(s, culture), type.IsArray);
			}
			MethodInfo parser = FindParser(typeof(LongId));
			List<LongId> ids = string.IsNullOrWhiteSpace(text)
				? new List<LongId>()
				: text.Split(' ').Select(s => parser != null ? (LongId)parser.Invoke(null, new object[] { s }) : (LongId)long.Parse(s, CultureInfo.InvariantCulture)).ToList();
			return type.IsArray ? ids.ToArray() : ids;
		}
		catch (Exception ex) when (ex is FormatException || ex is TargetInvocationException)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
	}
}
