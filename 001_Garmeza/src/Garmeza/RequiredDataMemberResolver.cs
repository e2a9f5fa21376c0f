/*
 * Json.NET contract resolver that skips members carrying SwizzleAttribute and treats members as
 * required unless their DataMember attribute sets IsRequired to false.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;

internal sealed class RequiredDataMemberResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
{
    protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        Newtonsoft.Json.Serialization.JsonProperty jsonProperty = base.CreateProperty(member, memberSerialization);
        // Compares exact types, so a subclass of SwizzleAttribute does not cause a member to be
        // ignored.
        jsonProperty.Ignored = jsonProperty.AttributeProvider.GetAttributes(false).Any((System.Attribute attribute) => attribute.GetType() == typeof(SwizzleAttribute));
        DataMemberAttribute dataMemberAttribute = (DataMemberAttribute)member.GetCustomAttributes(typeof(DataMemberAttribute), true).FirstOrDefault<object>();
        // Members with no DataMember attribute count as required. AllowNull means the key must
        // appear in the JSON but may hold null: a missing key throws, while "x": null passes.
        bool isRequired = dataMemberAttribute == null || dataMemberAttribute.IsRequired;
        jsonProperty.Required = isRequired ? Required.AllowNull : Required.Default;
        return jsonProperty;
    }
}
