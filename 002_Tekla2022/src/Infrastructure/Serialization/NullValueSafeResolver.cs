/*
 * A Json.NET resolver that keeps camel-case property names. For string properties whose null
 * handling is not Ignore, it wraps the value provider so a null string is written as an empty
 * string. Values set during reading pass through to the original provider unchanged.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

internal class StringDefaultContractResolver : CamelCasePropertyNamesContractResolver
{
    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        JsonProperty property = base.CreateProperty(member, memberSerialization);
        if (property.PropertyType == typeof(string))
        {
            // An unset NullValueHandling defaults to Include, so properties without the setting
            // are wrapped too.
            if (property.NullValueHandling.GetValueOrDefault() != NullValueHandling.Ignore)
            {
                property.ValueProvider = new StringDefaultContractResolver.EmptyStringValueProvider(property.ValueProvider);
            }
        }
        return property;
    }
    private sealed class EmptyStringValueProvider : IValueProvider
    {
        private IValueProvider innerProvider;
        public EmptyStringValueProvider(IValueProvider provider)
        {
            // The wrapper needs a provider to delegate to, so a missing one fails at construction
            // rather than on first use.
            if (provider == null)
            {
                throw new ArgumentNullException(StringPool.GetString(744463358));
            }
            innerProvider = provider;
        }
        public object GetValue(object target)
        {
            object value = innerProvider.GetValue(target);
            if (value == null)
            {
                value = string.Empty;
            }
            return value;
        }
        public void SetValue(object target, object value)
        {
            // Only reading from the object is altered; a null assigned during deserialization
            // stays null.
            innerProvider.SetValue(target, value);
        }
    }
}
