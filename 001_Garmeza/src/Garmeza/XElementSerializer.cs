/*
 * Converts objects to and from XElement trees by reflecting over their public properties and
 * fields. On the writing side, ToElement visits each readable property and then each public field.
 * WriteValue stores scalars, dates, enums, byte arrays and compact numeric lists as attributes on
 * the parent, while nested objects and other collections become child elements, and a null object
 * becomes a child element carrying a marker attribute. On the reading side, Populate visits public
 * fields and then read/write properties, handing each one to ReadValue. The typed getters read one
 * attribute by name through GetStringValue and wrap parse failures in InvalidValueException, with
 * a location built by GetElementPath. CreateInstance, OnValueConverting, ConvertValue, ReadBytes,
 * ReadStream and WriteBytes are virtual, so subclasses can override them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;

internal partial class XElementSerializer
{
	/// <summary>
	/// Nullable value types that IsSimpleType recognises; the lookup uses exact Type equality, so
	/// the non-nullable forms of these types are not members.
	/// </summary>
	private static readonly HashSet<Type> NullableTypes = new HashSet<Type>
	{
		typeof(bool?),
		typeof(int?),
		typeof(uint?),
		typeof(long?),
		typeof(ulong?),
		typeof(double?),
		typeof(float?),
		typeof(DateTime?),
		typeof(DateTimeOffset?),
		typeof(Float2?),
		typeof(Vector32?),
		typeof(Vector4?),
		typeof(Vector2D?),
		typeof(Vector3D?),
		typeof(Vector42?),
		typeof(LongId?)
	};

	/// <summary>
	/// Types that WriteValue stores as a single attribute through ToString(), with null written as
	/// an empty string; double and float are absent, so they reach the invariant-culture branches
	/// further down instead.
	/// </summary>
	private static readonly HashSet<Type> AttributeTypes = new HashSet<Type>
	{
		typeof(int),
		typeof(long),
		typeof(bool),
		typeof(string),
		typeof(uint),
		typeof(Guid),
		typeof(int?),
		typeof(long?),
		typeof(bool?),
		typeof(uint?),
		typeof(Float2),
		typeof(Vector32),
		typeof(Vector4),
		typeof(Float2?),
		typeof(Vector32?),
		typeof(Vector4?),
		typeof(Vector2D),
		typeof(Vector3D),
		typeof(Vector42),
		typeof(Vector2D?),
		typeof(Vector3D?),
		typeof(Vector42?),
		typeof(AngleMath),
		typeof(LongId),
		typeof(LongId?)
	};

	/// <summary>
	/// When true, WriteValue stores arrays and List&lt;T&gt; of int, float, double or LongId as one
	/// joined attribute instead of one child element per item; it is readonly and initialised to
	/// true.
	/// </summary>
	private readonly bool compactArrays = true;

	/// <summary>
	/// Convert.DBNull is passed as the default argument to ReadValue wherever no existing member
	/// value applies, and GetDataMemberValue starts from it too.
	/// </summary>
	public static object GetDbNull()
	{
		return Convert.DBNull;
	}

	public XElement GetChildElement(XElement parent, string name, bool required)
	{
		XElement xElement = parent.Element(name);
		// A missing child plus an empty attribute of the same name is how WriteValue stores null
		// for attribute-typed values, so null is returned here even when the child is required.
		if (xElement == null && parent.Attribute(name) != null && parent.Attribute(name).Value == string.Empty)
		{
			return null;
		}
		if (required && xElement == null)
		{
			throw new RequiredValueException(GetElementPath(parent, name) + ResourceStrings.LookupString(-337286131));
		}
		return xElement;
	}

	/// <summary>
	/// Lookup order is the attribute first, then a child element whose marker attribute parses as
	/// true (meaning null), and then the default. An empty attribute returns an empty string, not
	/// null. Because required only matters when defaultValue is null, the numeric getters pass
	/// required: true and still fall back to a supplied default.
	/// </summary>
	public string GetStringValue(XElement element, string name, string defaultValue, bool required)
	{
		XAttribute xAttribute = GetAttribute(element, name, required: false);
		if (xAttribute != null)
		{
			return xAttribute.Value;
		}
		bool result;
		// bool.TryParse accepts only true/false in any letter case, so any other marker text is
		// ignored and the default path is taken.
		if (bool.TryParse(element.Element(name)?.Attribute(ResourceStrings.LookupString(-337286019))?.Value, out result) && result)
		{
			return null;
		}
		if (required && defaultValue == null)
		{
			throw new RequiredValueException(GetElementPath(element, name));
		}
		return defaultValue;
	}

	/// <summary>
	/// The default is formatted with ToString() and parsed back, so a missing attribute yields it
	/// unchanged. Only FormatException is wrapped; text outside the long range throws
	/// OverflowException as is.
	/// </summary>
	public long ParseLongValue(XElement element, string name, long? defaultValue)
	{
		long result = default(long);
		try
		{
			long parsed = long.Parse(GetStringValue(element, name, defaultValue.HasValue ? defaultValue.Value.ToString() : null, required: true));
			result = parsed;
		}
		catch (FormatException ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Example: attribute "abc" makes int.Parse throw FormatException, which becomes
	/// InvalidValueException with the element path, a looked-up message and the parser's message.
	/// </summary>
	public int GetIntValue(XElement element, string name, int? defaultValue)
	{
		int result = default(int);
		try
		{
			int parsed = int.Parse(GetStringValue(element, name, defaultValue.HasValue ? defaultValue.Value.ToString() : null, required: true));
			result = parsed;
		}
		catch (FormatException ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
		return result;
	}

	public long GetLongValue(XElement element, string name, long? defaultValue)
	{
		long result = default(long);
		try
		{
			long parsed = long.Parse(GetStringValue(element, name, defaultValue.HasValue ? defaultValue.Value.ToString() : null, required: true));
			result = parsed;
		}
		catch (FormatException ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
		return result;
	}

	/// <summary>
	/// With no default, a missing attribute throws RequiredValueException. Empty text counts as 0,
	/// and every value of 0 or below maps to null, so "-3" gives null while "7" gives 7.
	/// </summary>
	public int? GetNullableIntValue(XElement element, string name)
	{
		int result = default(int);
		try
		{
			string text = GetStringValue(element, name, null, required: true);
			int parsed = string.IsNullOrEmpty(text) ? 0 : int.Parse(text);
			int? nullableResult;
			if (parsed > 0)
			{
				result = parsed;
				nullableResult = result;
			}
			else
			{
				nullableResult = null;
			}
			return nullableResult;
		}
		catch (FormatException ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
	}

	/// <summary>
	/// Negative text such as "-1" makes uint.Parse throw OverflowException, which passes through
	/// unwrapped because only FormatException is caught.
	/// </summary>
	public uint GetUIntValue(XElement element, string name, uint? defaultValue)
	{
		uint result = default(uint);
		try
		{
			uint parsed = uint.Parse(GetStringValue(element, name, defaultValue.HasValue ? defaultValue.Value.ToString() : null, required: true));
			result = parsed;
		}
		catch (FormatException ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Values are milliseconds since the Unix epoch in UTC: a missing attribute returns the
	/// default, while an empty attribute or "0" returns null; "86400000" gives one day after the
	/// epoch with Kind Utc.
	/// </summary>
	public DateTime? GetUnixDateTime(XElement element, string name, DateTime? defaultValue)
	{
		XAttribute xAttribute = GetAttribute(element, name, required: false);
		if (xAttribute == null)
		{
			return defaultValue;
		}
		if (xAttribute.Value == string.Empty)
		{
			return null;
		}
		// The attribute is known to exist at this point, so the required check in GetStringValue
		// cannot throw; only bad number text can.
		long milliseconds = ParseLongValue(element, name, null);
		if (milliseconds == 0)
		{
			return null;
		}
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds);
	}

	/// <summary>
	/// A missing attribute, an empty one and "0" all end up here as null and raise
	/// InvalidValueException.
	/// </summary>
	public DateTime GetRequiredDateTime(XElement element, string name)
	{
		DateTime? dateTime = GetUnixDateTime(element, name, null);
		if (!dateTime.HasValue)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337286025));
		}
		return dateTime.Value;
	}

	public double GetDoubleValue(XElement element, string name, double? defaultValue)
	{
		double result = default(double);
		try
		{
			// The default is formatted and parsed with the invariant culture, matching how
			// WriteValue writes doubles, so the decimal separator does not depend on the current
			// culture.
			double parsed = double.Parse(GetStringValue(element, name, defaultValue.HasValue ? defaultValue.Value.ToString(CultureInfo.InvariantCulture) : null, required: true), CultureInfo.InvariantCulture);
			result = parsed;
		}
		catch (FormatException ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
		return result;
	}

	/// <summary>
	/// A missing attribute throws RequiredValueException; empty text and text that parses to NaN
	/// both give null.
	/// </summary>
	public double? GetNullableDoubleValue(XElement element, string name)
	{
		double result = default(double);
		try
		{
			string text = GetStringValue(element, name, null, required: true);
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			double parsed = double.Parse(text, CultureInfo.InvariantCulture);
			double? nullableResult;
			if (!double.IsNaN(parsed))
			{
				result = parsed;
				nullableResult = result;
			}
			else
			{
				nullableResult = null;
			}
			return nullableResult;
		}
		catch (FormatException ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
	}

	/// <summary>
	/// The attribute is read once to test for emptiness and again inside GetBoolValue; a missing
	/// attribute throws from the first read.
	/// </summary>
	public bool? GetNullableBoolValue(XElement element, string name)
	{
		if (string.IsNullOrEmpty(GetStringValue(element, name, null, required: true)))
		{
			return null;
		}
		return GetBoolValue(element, name, null);
	}

	/// <summary>
	/// A default of true formats as "True", which is then lowercased. Besides true and false, two
	/// looked-up words are accepted, and any other text throws InvalidValueException.
	/// </summary>
	public bool GetBoolValue(XElement element, string name, bool? defaultValue)
	{
		string text = GetStringValue(element, name, defaultValue.HasValue ? defaultValue.ToString() : null, required: true);
		if (text != null)
		{
			text = text.ToLower();
		}
		if (text == ResourceStrings.LookupString(-337334861) || text == bool.TrueString.ToLower())
		{
			return true;
		}
		if (text == ResourceStrings.LookupString(-337334869) || text == bool.FalseString.ToLower())
		{
			return false;
		}
		throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337286055));
	}

	/// <summary>
	/// The text goes through ParseEnumValue, so both a plain member name and the combined
	/// number-and-name form written by WriteValue are accepted.
	/// </summary>
	public T GetEnumValue<T>(XElement element, string name)
	{
		string data = GetStringValue(element, name, null, required: true);
		return (T)ParseEnumValue(typeof(T), data);
	}

	public virtual byte[] ReadBytes(XElement element, string name, byte[] defaultValue)
	{
		// The attribute is required only when no default is given. An empty value gives null, a
		// looked-up marker gives a zero-length array (WriteBytes writes the same marker), and
		// anything else is Base64-decoded, with any decode error wrapped.
		XAttribute xAttribute = GetAttribute(element, name, defaultValue == null);
		if (xAttribute == null)
		{
			return defaultValue;
		}
		byte[] result;
		try
		{
			if (xAttribute.Value == string.Empty)
			{
				result = null;
			}
			else if (xAttribute.Value == ResourceStrings.LookupString(-337285957))
			{
				result = new byte[0];
			}
			else
			{
				result = Convert.FromBase64String(xAttribute.Value);
			}
		}
		catch (Exception ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
		return result;
	}

	public virtual Stream ReadStream(XElement element, string name, Stream defaultValue)
	{
		// With a default and no attribute, the default comes back at once. Otherwise ReadBytes
		// with a null default makes the attribute required, so a missing attribute throws when
		// defaultValue is null.
		if (defaultValue != null && GetAttribute(element, name, required: false) == null)
		{
			return defaultValue;
		}
		byte[] bytes = ReadBytes(element, name, null);
		// An empty attribute decodes to null bytes, so the caller gets the default instead of an
		// empty stream.
		if (bytes == null)
		{
			return defaultValue;
		}
		return new MemoryStream(bytes);
	}

	/// <summary>
	/// Unlike the typed getters, this wrapper catches every exception the parser throws, not only
	/// FormatException.
	/// </summary>
	private T ParseValue<T>(XElement element, string name, Func<string, T> parser)
	{
		T result;
		try
		{
			T val = parser(GetStringValue(element, name, null, required: true));
			result = val;
		}
		catch (Exception ex)
		{
			throw new InvalidValueException(GetElementPath(element, name) + ResourceStrings.LookupString(-337372626) + ex.Message);
		}
		return result;
	}

	/// <summary>
	/// For a root element the looked-up format combines its name with name. Otherwise element names
	/// are prefixed up to, but not including, the root. Example: in
	/// &lt;a&gt;&lt;b&gt;&lt;c/&gt;&lt;/b&gt;&lt;/a&gt;, element c with name "x" gives "b",
	/// separator, "c", separator, "x", and the root "a" is left out.
	/// </summary>
	public static string GetElementPath(XElement element, string name)
	{
		if (element.Parent == null)
		{
			return string.Format(ResourceStrings.LookupString(-337368620), element.Name, name);
		}
		string text = name;
		while (element.Parent != null)
		{
			text = element.Name?.ToString() + ResourceStrings.LookupString(-337364304) + text;
			element = element.Parent;
		}
		return text;
	}

	protected static XAttribute GetAttribute(XElement element, string name, bool required)
	{
		XAttribute xAttribute = element.Attribute(name);
		if (required && xAttribute == null)
		{
			throw new RequiredValueException(GetElementPath(element, name));
		}
		return xAttribute;
	}

	public virtual object ConvertValue(Type type, object value)
	{
		return value;
	}

	/// <summary>
	/// Only the nullable forms count as simple here; plain bool or int return false.
	/// </summary>
	protected static bool IsSimpleType(Type type)
	{
		return NullableTypes.Contains(type);
	}

	private static IList<T> ParseList<T>(string text, Func<string, CultureInfo, T> parser, bool asArray)
	{
		// Text is split on single spaces and blank text gives an empty list. Consecutive spaces
		// yield empty tokens, which are still handed to the parser.
		IEnumerable<T> enumerable = (string.IsNullOrWhiteSpace(text) ? new List<T>() : from x in text.Split(' ')
			select parser(x, CultureInfo.InvariantCulture));
		if (!asArray)
		{
			return enumerable.ToList();
		}
		return enumerable.ToArray();
	}

	private object ReadObject(Type type, string name, XElement parent, string ownerName, bool optional, IResourceReader resources)
	{
		// A missing optional child, or a marker attribute whose lowercased value matches the
		// looked-up null word, gives null; a missing required child throws from GetChildElement.
		XElement xElement = GetChildElement(parent, name, !optional);
		if (xElement == null || (xElement.Attribute(ResourceStrings.LookupString(-337286019)) != null && xElement.Attribute(ResourceStrings.LookupString(-337286019)).Value.ToLower() == ResourceStrings.LookupString(-337302338)))
		{
			return null;
		}
		// Arrays are created at the number of child elements, because ReadItems yields exactly one
		// item per element and the loop below fills them by index.
		object instance = (type.IsArray ? CreateInstance(type, new object[] { xElement.Elements().Count() }) : CreateInstance(type, new object[0]));
		if (instance == null)
		{
			// A null from an overridden CreateInstance is reported with the type and owner name
			// instead of failing later.
			throw new InvalidValueException(ResourceStrings.LookupString(-337286016) + type.ToString() + ResourceStrings.LookupString(-337318070) + ownerName);
		}
		if (type.IsArray)
		{
			Type elementType = type.GetElementType();
			IList arrayItems = (IList)instance;
			int index = 0;
			foreach (object item in ReadItems(xElement.Elements(), elementType, name, resources))
			{
				arrayItems[index] = item;
				index++;
			}
		}
		else if (TypeExtensions.IsGenericType(type) && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			Type argType = TypeExtensions.GetFirstGenericArgument(type);
			IList listItems = (IList)instance;
			foreach (object item in ReadItems(xElement.Elements(), argType, name, resources))
			{
				listItems.Add(item);
			}
		}
		else
		{
			Populate(xElement, instance, type, resources);
		}
		return instance;
	}

	/// <summary>
	/// The items are yielded lazily. Reference types other than string are created with no
	/// arguments and populated from their element. Value types and strings are read through
	/// ReadValue under the same looked-up attribute name that WriteItems writes each item value to.
	/// </summary>
	private IEnumerable<object> ReadItems(IEnumerable<XElement> elements, Type elementType, string ownerName, IResourceReader resources)
	{
		foreach (XElement element in elements)
		{
			if (!elementType.IsValueType && elementType != typeof(string))
			{
				object instance = CreateInstance(elementType, new object[0]);
				Populate(element, instance, elementType, resources);
				yield return instance;
				continue;
			}
			yield return ReadValue(elementType, ResourceStrings.LookupString(-337368825), XElementSerializer.GetDbNull(), element, ownerName, resources);
		}
	}

	protected object ParseEnumValue(Type type, string text)
	{
		// IndexOf greater than 0 means the separator is present and not leading. The part after
		// the first ':' is used as the member name if Enum.IsDefined (case-sensitive) finds it;
		// otherwise the value comes from int.Parse of the part before it, so a renamed member
		// still loads by number.
		if (text.IndexOf(ResourceStrings.LookupString(-337315907)) > 0)
		{
			string[] parts = text.Split(':');
			if (Enum.IsDefined(type, parts[1]))
			{
				return Enum.Parse(type, parts[1], ignoreCase: true);
			}
			return Enum.ToObject(type, int.Parse(parts[0]));
		}
		return Enum.Parse(type, text, ignoreCase: true);
	}

	/// <summary>
	/// The result starts as DBNull. Each DataMember attribute with IsRequired false replaces it
	/// with the member's current value on target, so members without the attribute, or marked
	/// required, get DBNull.
	/// </summary>
	protected object GetDataMemberValue(MemberInfo member, object target)
	{
		object defaultValue = GetDbNull();
		object[] customAttributes = member.GetCustomAttributes(typeof(DataMemberAttribute), inherit: true);
		foreach (object attribute in customAttributes)
		{
			if (!((DataMemberAttribute)attribute).IsRequired)
			{
				defaultValue = ((!(member is FieldInfo)) ? ((PropertyInfo)member).GetValue(target, null) : ((FieldInfo)member).GetValue(target));
			}
		}
		return defaultValue;
	}

	public void Populate(XElement element, object target, IResourceReader resources)
	{
		// Uses the runtime type, so members declared only on a derived class are also read.
		Populate(element, target, target.GetType(), resources);
	}

	public void Populate(XElement element, object target, Type type, IResourceReader resources)
	{
		foreach (FieldInfo field in TypeExtensions.GetPublicFields(type))
		{
			// Members whose type full name equals the looked-up name are skipped, and WriteValue
			// skips the same name when writing. Fields are read before properties.
			if (!(field.FieldType.FullName == ResourceStrings.LookupString(-337285911)))
			{
				field.SetValue(target, ReadValue(field.FieldType, field.Name, GetDataMemberValue(field, target), element, type.ToString(), resources));
			}
		}
		PropertyInfo[] properties = TypeExtensions.GetPublicProperties(type).ToArray();
		foreach (PropertyInfo propertyInfo in properties)
		{
			// A property must be both readable and writable: the getter supplies the default
			// through GetDataMemberValue, and the setter stores the result.
			if (propertyInfo.CanWrite && propertyInfo.CanRead && !(propertyInfo.PropertyType.FullName == ResourceStrings.LookupString(-337285911)))
			{
				propertyInfo.SetValue(target, ReadValue(propertyInfo.PropertyType, propertyInfo.Name, GetDataMemberValue(propertyInfo, target), element, type.ToString(), resources), null);
			}
		}
	}

	public T CreateFromElement<T>(XElement element) where T : new()
	{
		T result = (T)CreateInstance(typeof(T), new object[0]);
		// Resources are passed as null, so anything ReadValue needs from a resource reader is not
		// available on this path.
		Populate(element, result, typeof(T), null);
		return result;
	}

	public static XElement Load(Stream stream)
	{
		// The StreamReader detects the text encoding from the stream before the XML reader sees
		// it.
		return Load(new StreamReader(stream));
	}

	private static XElement Load(TextReader textReader)
	{
		XElement result;
		// DTDs are processed, but with XmlResolver null no external references are resolved.
		// CheckCharacters false accepts characters outside the XML range, matching the writer
		// settings in ToXmlString.
		using (XmlReader reader = XmlReader.Create(textReader, new XmlReaderSettings
		{
			DtdProcessing = DtdProcessing.Parse,
			XmlResolver = null,
			CheckCharacters = false
		}))
		{
			XElement loaded = XElement.Load(reader);
			result = loaded;
		}
		return result;
	}

	/// <summary>
	/// Override this to build types without a public matching constructor; ReadObject treats a null
	/// result as an error.
	/// </summary>
	public virtual object CreateInstance(Type type, object[] args)
	{
		return Activator.CreateInstance(type, args);
	}

	/// <summary>
	/// Called by WriteValue before type dispatch; an override may change both the type used to
	/// choose the branch and the value written.
	/// </summary>
	public virtual void OnValueConverting(ref Type type, ref object value)
	{
	}

	protected virtual void WriteBytes(XElement element, string name, byte[] data)
	{
		// A zero-length array is written as the looked-up marker that ReadBytes maps back to an
		// empty array; null is handled by the caller before this point.
		element.SetAttributeValue(name, (data.Length == 0) ? ResourceStrings.LookupString(-337285957) : Convert.ToBase64String(data));
	}

	public bool WriteItems(Type type, object value, XElement parent, Type ownerType)
	{
		// The element type comes from the array or from the first generic argument. Value is cast
		// to IList, so anything else throws an InvalidCastException.
		Type elementType = (type.IsArray ? type.GetElementType() : TypeExtensions.GetFirstGenericArgument(type));
		foreach (object item in (IList)value)
		{
			// Value types, strings, DateTime and DateTimeOffset each get their own item element,
			// with the value stored as an attribute under the looked-up name; other classes are
			// written whole through ToElement.
			if (!TypeExtensions.IsClassType(elementType) || elementType == typeof(string) || elementType == typeof(DateTime) || elementType == typeof(DateTimeOffset))
			{
				XElement itemElement = new XElement(ResourceStrings.LookupString(-337285328));
				parent.Add(itemElement);
				WriteValue(elementType, ResourceStrings.LookupString(-337368825), item, itemElement, ownerType);
			}
			else
			{
				parent.Add(ToElement(item, ResourceStrings.LookupString(-337285328)));
			}
		}
		return true;
	}

	public bool WriteValue(Type type, string name, object value, XElement parent, Type ownerType)
	{
		// False is returned only for the skipped type name, which lets ToElement tell whether
		// anything was written; every other successful path returns true.
		if (type.FullName == ResourceStrings.LookupString(-337285911))
		{
			return false;
		}
		// A member declared as object is dispatched on the runtime type of its value; a null
		// object keeps typeof(object).
		if (type == typeof(object) && value != null)
		{
			type = value.GetType();
		}
		OnValueConverting(ref type, ref value);
		if (AttributeTypes.Contains(type))
		{
			parent.SetAttributeValue(name, (value == null) ? string.Empty : value.ToString());
		}
		else if (type == typeof(double) || type == typeof(double?))
		{
			parent.SetAttributeValue(name, (value == null) ? string.Empty : ((double)value).ToString(CultureInfo.InvariantCulture));
		}
		else if (type == typeof(float) || type == typeof(float?))
		{
			parent.SetAttributeValue(name, (value == null) ? string.Empty : ((float)value).ToString(CultureInfo.InvariantCulture));
		}
		else if (type == typeof(DateTime?) || type == typeof(DateTime))
		{
			// Local times are converted to UTC; Utc and Unspecified values are used as they are.
			// The milliseconds since the epoch are truncated to long, so a value 1.5 s after the
			// epoch writes "1500". An instant exactly at the epoch writes "0", which
			// GetUnixDateTime reads back as null.
			parent.SetAttributeValue(name, (value == null) ? string.Empty : ((long)(value is DateTime d && d.Kind == DateTimeKind.Local ? d.ToUniversalTime() : (DateTime)value).Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds).ToString());
		}
		else if (TypeExtensions.IsEnumType(type))
		{
			// Writes the number, a looked-up separator and the member name, which ParseEnumValue
			// reads back. The unboxing cast requires an int-backed enum.
			parent.SetAttributeValue(name, ((int)value).ToString() + ResourceStrings.LookupString(-337315907) + value);
		}
		else if (type == typeof(byte[]))
		{
			if (value == null)
			{
				parent.SetAttributeValue(name, string.Empty);
			}
			else
			{
				WriteBytes(parent, name, (byte[])value);
			}
		}
		else
		{
			if (type.IsArray || TypeExtensions.IsClassType(type))
			{
				// A null array or class becomes an empty child element carrying the null marker,
				// which ReadObject turns back into null.
				if (value == null)
				{
					XElement xElement = new XElement(name);
					xElement.SetAttributeValue(ResourceStrings.LookupString(-337286019), ResourceStrings.LookupString(-337302338));
					parent.Add(xElement);
					return true;
				}
			}
			if (TypeExtensions.IsClassType(type))
			{
				bool writtenAsAttribute = false;
				if (compactArrays)
				{
					// Only arrays and List<T> of the four listed element types are joined into one
					// attribute; other element types fall through to ToElement and get one child
					// element per item.
					if (type.IsArray || (TypeExtensions.IsGenericType(type) && type.GetGenericTypeDefinition() == typeof(List<>)))
					{
						Type argType = (type.IsArray ? type.GetElementType() : TypeExtensions.GetFirstGenericArgument(type));
						string text = null;
						if (argType == typeof(int))
						{
							text = ((value == null) ? string.Empty : string.Join(ResourceStrings.LookupString(-337367599), ((IList<int>)value).Select((int item) => item.ToString(CultureInfo.InvariantCulture))));
						}
						else if (argType == typeof(float))
						{
							text = ((value == null) ? string.Empty : string.Join(ResourceStrings.LookupString(-337367599), ((IList<float>)value).Select((float item) => item.ToString(CultureInfo.InvariantCulture))));
						}
						else if (argType == typeof(double))
						{
							text = ((value == null) ? string.Empty : string.Join(ResourceStrings.LookupString(-337367599), ((IList<double>)value).Select((double item) => item.ToString(CultureInfo.InvariantCulture))));
						}
						else if (argType == typeof(LongId))
						{
							text = ((value == null) ? string.Empty : string.Join(ResourceStrings.LookupString(-337367599), ((IList<LongId>)value).Select((LongId item) => item.ToString())));
						}
						if (text != null)
						{
							writtenAsAttribute = true;
							parent.SetAttributeValue(name, text);
						}
					}
				}
				if (!writtenAsAttribute)
				{
					parent.Add(ToElement(value, name));
				}
			}
			else
			{
				// Any remaining type, such as a struct not in the sets above, cannot be written
				// and throws with the owner type in the message.
				throw new Exception(ResourceStrings.LookupString(-337285338) + type.ToString() + ResourceStrings.LookupString(-337318070) + ownerType.ToString());
			}
		}
		return true;
	}

	public XElement ToElement(object value, string name)
	{
		return ToElement(value, new XElement(name));
	}

	public XElement ToElement(object value, XElement element)
	{
		// Without a supplied element, the root takes the runtime type's Name with a looked-up
		// substring removed.
		if (element == null)
		{
			element = new XElement(value.GetType().Name.Replace(ResourceStrings.LookupString(-337285252), string.Empty));
		}
		Type type = value.GetType();
		// Arrays and List<> are written item by item; other objects are written as properties
		// first and then fields, and order does not matter on reading because values are looked up
		// by name.
		if (type.IsArray || (TypeExtensions.IsGenericType(type) && type.GetGenericTypeDefinition() == typeof(List<>)))
		{
			WriteItems(type, value, element, null);
		}
		else
		{
			bool anyWritten = false;
			PropertyInfo[] properties = TypeExtensions.GetPublicProperties(value.GetType()).ToArray();
			foreach (PropertyInfo propertyInfo in properties)
			{
				if (propertyInfo.CanRead && WriteValue(propertyInfo.PropertyType, propertyInfo.Name, propertyInfo.GetValue(value, null), element, value.GetType()))
				{
					anyWritten = true;
				}
			}
			FieldInfo[] fields = TypeExtensions.GetPublicFields(value.GetType()).ToArray();
			foreach (FieldInfo fieldInfo in fields)
			{
				if (WriteValue(fieldInfo.FieldType, fieldInfo.Name, fieldInfo.GetValue(value), element, value.GetType()))
				{
					anyWritten = true;
				}
			}
			// Throws when no member was written, for example when a type has no readable
			// properties and no public fields, or all of them are skipped.
			if (!anyWritten)
			{
				throw new Exception(ResourceStrings.LookupString(-337285260) + value.GetType().ToString());
			}
		}
		return element;
	}

	public string ToXmlString(object value, string rootName)
	{
		// A blank rootName passes null, so ToElement names the root after the value's type.
		XElement rootElement = (!string.IsNullOrWhiteSpace(rootName)) ? new XElement(rootName) : null;
		XElement xElement = ToElement(value, rootElement);
		using (StringWriter stringWriter = new StringWriter())
		{
			// CheckCharacters false lets characters that are invalid in XML be written as they
			// are; Load reads with the same setting, so such output can be read back.
			XmlWriterSettings settings = new XmlWriterSettings
			{
				CheckCharacters = false
			};
			using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
			{
				xElement.WriteTo(writer);
			}
			return stringWriter.ToString();
		}
	}
}
