using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Calbedex.Shared.RPC;

namespace Calbedex.Shared.Xml
{
    /// <summary>
    /// Takes over the binary (byte[]) values of a command or a reply, e.g. to send them beside the XML.
    /// Without one, binary values travel inside the XML as Base64 text.
    /// </summary>
    public interface IBinaryHandler
    {
        string Store(byte[] data);

        byte[] Load(string reference);
    }

    /// <summary>
    /// Writes values into the XML of an RPC command and reads them back from a reply:
    /// simple values as invariant text, enums by name, lists as &lt;Item&gt; children,
    /// objects as one child element per public property or field, null as an empty element with null="true".
    /// </summary>
    public class Serializer
    {
        private const string NullAttribute = "null";
        private const string ItemElement = "Item";

        /// <summary>The marker passed as default value meaning "no value given: use the type's default".</summary>
        public static object GetDBNull() => DBNull.Value;

        public object GetValue(Type type, string name, object defaultValue, XElement parent, string parentName, IBinaryHandler binaryHandler = null)
        {
            XElement container = parent;
            if (container != null && parentName != null && container.Name.LocalName != parentName)
            {
                container = container.Element(parentName) ?? container;
            }
            XElement element = container?.Element(name);
            if (element == null)
            {
                return defaultValue is DBNull ? DefaultOf(type) : defaultValue;
            }
            return ReadValue(type, element, binaryHandler);
        }

        public XElement ToElement(string name, object value, Type type, IBinaryHandler binaryHandler = null)
        {
            var element = new XElement(name);
            WriteValue(element, value, type ?? value?.GetType() ?? typeof(object), binaryHandler);
            return element;
        }

        private static object DefaultOf(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;

        private static bool IsSimple(Type type) =>
            type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
            || type == typeof(Guid) || type == typeof(TimeSpan) || type == typeof(RPC_ID);

        private static Type ItemTypeOf(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            Type list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
            return list?.GetGenericArguments()[0] ?? typeof(object);
        }

        private static IEnumerable<MemberInfo> DataMembers(Type type) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                .Cast<MemberInfo>()
                .Concat(type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                .Where(m => m.GetCustomAttribute<IgnoreDataMemberAttribute>() == null);

        private static Type MemberType(MemberInfo m) => m is PropertyInfo p ? p.PropertyType : ((FieldInfo)m).FieldType;

        private void WriteValue(XElement element, object value, Type type, IBinaryHandler binaryHandler)
        {
            if (value == null || value is DBNull)
            {
                element.SetAttributeValue(NullAttribute, "true");
                return;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(object)) type = value.GetType();
            if (value is byte[] bytes)
            {
                element.Value = binaryHandler != null ? binaryHandler.Store(bytes) : Convert.ToBase64String(bytes);
            }
            else if (IsSimple(type))
            {
                element.Value = ToText(value);
            }
            else if (value is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    var item = new XElement(ItemElement);
                    WriteValue(AddChild(item, "Key"), entry.Key, entry.Key.GetType(), binaryHandler);
                    WriteValue(AddChild(item, "Value"), entry.Value, entry.Value?.GetType() ?? typeof(object), binaryHandler);
                    element.Add(item);
                }
            }
            else if (value is IEnumerable list)
            {
                Type itemType = ItemTypeOf(type);
                foreach (object itemValue in list)
                {
                    WriteValue(AddChild(element, ItemElement), itemValue, itemType, binaryHandler);
                }
            }
            else
            {
                foreach (MemberInfo member in DataMembers(type))
                {
                    object memberValue = member is PropertyInfo p ? p.GetValue(value) : ((FieldInfo)member).GetValue(value);
                    WriteValue(AddChild(element, member.Name), memberValue, MemberType(member), binaryHandler);
                }
            }
        }

        private static XElement AddChild(XElement parent, string name)
        {
            var child = new XElement(name);
            parent.Add(child);
            return child;
        }

        private static string ToText(object value)
        {
            switch (value)
            {
                case DateTime date: return date.ToString("o", CultureInfo.InvariantCulture);
                case bool flag: return flag ? "true" : "false";
                case Enum e: return e.ToString();
                case IFormattable formattable: return formattable.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        private object ReadValue(Type type, XElement element, IBinaryHandler binaryHandler)
        {
            if ((string)element.Attribute(NullAttribute) == "true")
            {
                return DefaultOf(type);
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            string text = element.Value;
            if (target == typeof(byte[]))
            {
                return binaryHandler != null ? binaryHandler.Load(text) : Convert.FromBase64String(text);
            }
            if (target == typeof(string)) return text;
            if (target == typeof(RPC_ID)) return RPC_ID.Parse(text);
            if (target.IsEnum) return Enum.Parse(target, text, true);
            if (target == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (target == typeof(Guid)) return Guid.Parse(text);
            if (target == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (target == typeof(bool)) return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            if (target.IsPrimitive || target == typeof(decimal)) return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            if (target == typeof(object)) return element.HasElements ? element : text;

            if (typeof(IDictionary).IsAssignableFrom(target))
            {
                var dictionary = (IDictionary)Activator.CreateInstance(target);
                Type[] args = target.IsGenericType ? target.GetGenericArguments() : new[] { typeof(object), typeof(object) };
                foreach (XElement item in element.Elements(ItemElement))
                {
                    dictionary[ReadValue(args[0], item.Element("Key"), binaryHandler)] = ReadValue(args[1], item.Element("Value"), binaryHandler);
                }
                return dictionary;
            }
            if (target.IsArray || typeof(IList).IsAssignableFrom(target))
            {
                Type itemType = ItemTypeOf(target);
                var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                foreach (XElement item in element.Elements(ItemElement))
                {
                    items.Add(ReadValue(itemType, item, binaryHandler));
                }
                if (target.IsArray)
                {
                    Array array = Array.CreateInstance(itemType, items.Count);
                    items.CopyTo(array, 0);
                    return array;
                }
                if (target.IsAssignableFrom(items.GetType())) return items;
                var list = (IList)Activator.CreateInstance(target);
                foreach (object item in items) list.Add(item);
                return list;
            }

            object result = target.IsValueType || target.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(target, true)
                : FormatterServices.GetUninitializedObject(target);
            foreach (MemberInfo member in DataMembers(target))
            {
                XElement child = element.Element(member.Name);
                if (child == null) continue;
                object memberValue = ReadValue(MemberType(member), child, binaryHandler);
                if (member is PropertyInfo p) p.SetValue(result, memberValue);
                else ((FieldInfo)member).SetValue(result, memberValue);
            }
            return result;
        }
    }
}
