using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Serialization;

internal static class SchemaTypeFactory
{
    private static readonly CamelCasePropertyNamesContractResolver _camelCaseContractResolver = new CamelCasePropertyNamesContractResolver();

    public static IVersionKey CreateContract(FieldDescriptor prop, FilterFlags objectCreationType)
    {
        Type propertyType = prop.GetFieldType();
        if (prop.IsHidden)
        {
            propertyType = MakeNullable(propertyType);
        }

        if (prop.IsKey)
        {
            propertyType = propertyType.MakeArrayType();
        }

        return CreateContract(propertyType, objectCreationType);
    }

    public static IVersionKey CreateContract(Type type, FilterFlags objectCreationType)
    {
        if (type == null)
            throw new ArgumentNullException(ResourceStrings.LookupString(-337290624), ResourceStrings.LookupString(-337290501));

        if (type.IsEnum)
            return new EnumSchema(type);

        if (type == typeof(bool))
            return new DefaultNode();

        if (type == typeof(char))
            return new NodeProvider();

        if (IsNumberType(type))
        {
            if (IsFloatingPointType(type))
            {
                return new FloatSchema();
            }
            return new RootNode();
        }

        if (type == typeof(void))
            return new PlaceholderItem();

        if (type == typeof(string))
        {
            if (objectCreationType == FilterFlags.Plain)
                return new NodeProvider();
            return new CompositeChoice(new IVersionKey[] { new NodeProvider(), new ChildNode() });
        }

        if (type == typeof(object) || type == typeof(XElement) || type.Name.ToLower() == ResourceStrings.LookupString(-337290530))
        {
            return new EmptyLimit();
        }

        if (type == typeof(byte[]) || type.Name.ToLower() == ResourceStrings.LookupString(-337297371) || type == typeof(Stream))
        {
            if (objectCreationType == FilterFlags.Id || objectCreationType == FilterFlags.Ordinary)
                return new CompositeChoice(new IVersionKey[] { new PlaceholderNode(), new NodeProvider(), new ChildNode() });
            else
            {
                return new EmptyLimit();
            }
        }

        if (type == typeof(DateTime) || type == typeof(DateTimeOffset))
        {
            return new UploadRuleSet();
        }

        if (type == typeof(Guid))
        {
            return new NodeProvider();
        }

        if (type == typeof(LongId))
        {
            return new NoOpProvider();
        }

        var innerType = Nullable.GetUnderlyingType(type);
        if (innerType != null)
        {
            return new CompositeChoice(new IVersionKey[] { CreateContract(innerType, FilterFlags.Hardcoded), new ChildNode() });
        }

        if (ContractWriter.IsDictionaryType(type))
        {
            var args = type.GetGenericArguments();
            var keyGenerated = CreateContract(args[0], FilterFlags.Hardcoded).GetParent();
            var valueGenerated = CreateContract(args[1], FilterFlags.Hardcoded).GetParent();
            return new CompositeChoice(new IVersionKey[] { new NullableValueSchema(keyGenerated, valueGenerated), new ChildNode() });
        }

        if (IsCollectionType(type))
        {
            var itemGenerated = CreateContract(GetCollectionItemType(type), FilterFlags.Hardcoded).GetParent();
            return new CompositeChoice(new IVersionKey[] { new WrappedNode(itemGenerated), new ChildNode() });
        }

        if (!type.IsValueType && !type.IsPrimitive)
        {
            return new CompositeChoice(new IVersionKey[] { new ObjectSchema(type), new ChildNode() });
        }

        if (type.IsValueType)
        {
            return new ObjectSchema(type);
        }
        else
        {
            throw new NotSupportedException(ResourceStrings.LookupString(-337290547) + type.FullName + ResourceStrings.LookupString(-337290558));
        }
    }

    public static bool IsNullableType(Type type)
    {
        var innerType = Nullable.GetUnderlyingType(type);
        return innerType != null;
    }

    public static bool IsCollectionType(Type type)
    {
        var innerType = GetCollectionItemType(type);
        return innerType != null;
    }

    public static bool HasGenericArguments(Type type)
    {
        var innerType = GetGenericArgs(type);
        return innerType != null;
    }

    public static bool IsPlainValueType(Type type)
    {
        if (type.FullName.ToLower().Contains(ResourceStrings.LookupString(-337292018)))
        {
            return false;
        }
        return type.IsValueType;
    }

    public static Type GetCollectionItemType(Type type)
    {
        if (type.IsArray)
        {
            return type.GetElementType();
        }
        Type innerType = null;
        if (type.Name.StartsWith(ResourceStrings.LookupString(-337291130), StringComparison.CurrentCultureIgnoreCase))
        {
            if (type.IsGenericType)
            {
                innerType = type.GetGenericArguments()[0];
            }
        }
        if (type.Name.StartsWith(ResourceStrings.LookupString(-337297099), StringComparison.CurrentCultureIgnoreCase) && type.IsGenericType)
        {
            innerType = type.GetGenericArguments()[0];
        }
        if (type.Name.StartsWith(ResourceStrings.LookupString(-337291908), StringComparison.CurrentCultureIgnoreCase) && type.IsGenericType)
        {
            innerType = type.GetGenericArguments()[0];
        }
        if (type.Name.StartsWith(ResourceStrings.LookupString(-337291920), StringComparison.CurrentCultureIgnoreCase) && type.IsGenericType)
        {
            innerType = type.GetGenericArguments()[0];
        }

        return innerType;
    }

    public static Type[] GetGenericArgs(Type type)
    {
        if (type.IsGenericType)
        {
            return type.GetGenericArguments();
        }

        return null;
    }

    public static bool IsKeyword(string name)
    {
        var lowerName = name.ToLower();
        var keywords = new[]
        {
            ResourceStrings.LookupString(-337291080),
            ResourceStrings.LookupString(-337291935),
            ResourceStrings.LookupString(-337291948),
            ResourceStrings.LookupString(-337322950),
            ResourceStrings.LookupString(-337284911),
            ResourceStrings.LookupString(-337330202),
            ResourceStrings.LookupString(-337299650),
            ResourceStrings.LookupString(-337291120),
            ResourceStrings.LookupString(-337291953)
        };
        return keywords.Contains(lowerName);
    }

    public static bool IsDecimal(Type type)
    {
        return Type.GetTypeCode(type) == TypeCode.Decimal;
    }

    public static string ResolvePropertyName(string propertyName, bool allLettersFirstToLower)
    {
        var indexOfFirstUnderscore = propertyName.IndexOf('_');
        if (indexOfFirstUnderscore > 0)
        {
            var allLettersIsCapital = true;
            for (int i = 0; i < indexOfFirstUnderscore; i++)
            {
                allLettersIsCapital &= Char.IsUpper(propertyName[i]);
            }

            if (allLettersIsCapital)
            {
                if (allLettersFirstToLower)
                {
                    propertyName = propertyName.Substring(0, 1).ToLower() + propertyName.Substring(1);
                }
                return propertyName;
            }
        }
        return _camelCaseContractResolver.GetResolvedPropertyName(propertyName);
    }

    public static string CapitalizeFirst(string namespaceName)
    {
        if (!string.IsNullOrEmpty(namespaceName) && namespaceName.Length > 0)
        {
            return namespaceName.Substring(0, 1).ToUpper() + namespaceName.Substring(1);
        }
        return namespaceName;
    }

    public static string GetRelativeNamespacePath(Type type, Type parentType, PathRewriter propertyNamespaceReference)
    {
        if(type.Namespace == null)
            throw new NullReferenceException();
        if(parentType.Namespace == null)
            throw new NullReferenceException();

        var typeNamespace = type.Namespace.Split(new [] {ResourceStrings.LookupString(-337364304)}, StringSplitOptions.None);
        var typeTemp = typeNamespace.Select(a => new NamespaceNode(a)).ToArray();
        for (int i = 1; i < typeTemp.Length; i++)
        {
            typeTemp[i].SetPrevious(typeTemp[i - 1]);
            typeTemp[i-1].SetNext(typeTemp[i]);
        }
        var parentTypeNamespace = parentType.Namespace.Split(new[] { ResourceStrings.LookupString(-337364304) }, StringSplitOptions.None);
        var parentTypeTemp = parentTypeNamespace.Select(a => new NamespaceNode(a)).ToArray();
        for (int i = 1; i < parentTypeTemp.Length; i++)
        {
            parentTypeTemp[i].SetPrevious(parentTypeTemp[i - 1]);
            parentTypeTemp[i-1].SetNext(parentTypeTemp[i]);
        }

        var equalLength = Math.Min(typeTemp.Length, parentTypeTemp.Length);

        int equal = 0;
        for (; equal < equalLength; equal++)
        {
            if (!typeTemp[equal].TryMatch(parentTypeTemp[equal])) break;
        }

        var unique = typeTemp.Last();

        var sb = new StringBuilder();
        if (unique.HasMatch() && parentTypeTemp.Length == typeTemp.Length)
        {
            sb.Append(ResourceStrings.LookupString(-337364304));
        }else if (unique.HasMatch() && parentTypeTemp.Length > typeTemp.Length)
        {
            sb.Append(ResourceStrings.LookupString(-337296941));
            for (var sub = unique.GetResume(); sub != null; sub = sub.GetNext())
            {
                sb.Append(ResolvePropertyName(sub.Name, false) + ResourceStrings.LookupString(-337367521));
            }
        }
        else
        {
            for (int i = typeTemp.Length -1 ; i >= 0; i--)
            {
                if (i > 0 && !typeTemp[i].HasMatch())
                    sb.Append(ResourceStrings.LookupString(-337291874));
                else
                {
                    if (typeTemp[i].HasMatch() && 
                        !propertyNamespaceReference.StartsWithKey(typeTemp[i].BuildPath(null)))
                    {
                        for (var sub = typeTemp[i].GetResume(); sub != null; sub = sub.GetNext())
                        {
                            sb.Append(ResolvePropertyName(sub.Name, false) + ResourceStrings.LookupString(-337367521));
                        }
                        break;
                    }
                    else
                    {
                        sb.Append(ResourceStrings.LookupString(-337291874));
                        foreach (NamespaceNode child in parentTypeTemp)
                        {
                            sb.Append(ResolvePropertyName(child.Name, false) + ResourceStrings.LookupString(-337367521));
                        }
                    }
                    
                }
            }
        }

        return Cleanup(sb.ToString());
    }


    public static string GetNamespacePath(Type type)
    {
        if(type.Namespace == null)
            throw new NullReferenceException();
        
        var typeNamespace = type.Namespace.Split(new [] {ResourceStrings.LookupString(-337364304)}, StringSplitOptions.None);
        var typeTemp = typeNamespace.Select(a => new NamespaceNode(a)).ToArray();
     
        var sb = new StringBuilder();
        for (int i = 0; i < typeTemp.Length; i++)
        {
            sb.Append(ResolvePropertyName(typeTemp[i].Name, false));
            if (i < typeTemp.Length - 1)
            {
                sb.Append(ResourceStrings.LookupString(-337367521));
            }
        }

        return Cleanup(sb.ToString());
    }
    
    private static string Cleanup(string sb)
    {
        string temp = sb;
        if(temp.EndsWith(ResourceStrings.LookupString(-337367521)) || temp.EndsWith(ResourceStrings.LookupString(-337368036)))
            temp = temp.Substring(0, temp.Length - 1);
        return temp;
    }

    public static string GetTypeScriptName(Type type)
    {
        if(type.IsValueType)
        {
            if (type.IsEnum)
            {
                return GetEnumString(type);
            }                
            if (IsNumberType(type))
            {
                if (IsFloatingPointType(type))
                {
                    return ResourceStrings.LookupString(-337291888);
                }
                return ResourceStrings.LookupString(-337334869);
            }
            if (type == typeof(Boolean))
            {
                return ResourceStrings.LookupString(-337291196);
            }            
            if (type == typeof(LongId))
            {
                return ResourceStrings.LookupString(-337291888);
            }
        }

        if (type.Name.ToLowerInvariant() == ResourceStrings.LookupString(-337299650))
        {
            return ResourceStrings.LookupString(-337291894);
        }
        return ResourceStrings.LookupString(-337322950);
    }
    
    private static Type MakeNullable(Type type)
    {
        if (!type.IsValueType || IsNullableType(type))
        {
            return type;
        }
        return typeof(Nullable<>).MakeGenericType(new[] { type });
    }

    private static string GetEnumString(Type type)
    {
        if(type.IsEnumDefined(0))
        {
            return ResourceStrings.LookupString(-337334869);
        }
        return ResourceStrings.LookupString(-337291901) + CreateContract(type, FilterFlags.Hardcoded).Name() + ResourceStrings.LookupString(-337291785);
    }
    
    private static bool IsNumberType(Type type)
    {
        if (IsFloatingPointType(type))
            return true;
        var typeCode = Type.GetTypeCode(type);
        if ((typeCode >= TypeCode.SByte && typeCode <= TypeCode.UInt32) || (typeCode >= TypeCode.Single && typeCode <= TypeCode.Decimal))
        {
            return true;
        }
        return false;
    }

    public static bool IsFloatingPointType(Type type)
    {
        var typeCode = Type.GetTypeCode(type);
        if ((typeCode >= TypeCode.Int64 && typeCode <= TypeCode.UInt64))
        {
            return true;
        }
        return false;
    }

    #region helper classes

    private sealed class NamespaceNode
    {
        private readonly string _name;
        private NamespaceNode _previous;
        private NamespaceNode _next;
        private bool _hasMatch;
        private NamespaceNode _resume;

        public NamespaceNode(string name)
        {
            _name = name;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public NamespaceNode GetPrevious()
        {
            return _previous;
        }

        public void SetPrevious(NamespaceNode value)
        {
            _previous = value;
        }

        public NamespaceNode GetNext()
        {
            return _next;
        }

        public void SetNext(NamespaceNode value)
        {
            _next = value;
        }

        public bool HasMatch()
        {
            return _hasMatch;
        }

        public void SetMatch(bool value)
        {
            _hasMatch = value;
        }

        public NamespaceNode GetResume()
        {
            return _resume;
        }

        public void SetResume(NamespaceNode value)
        {
            _resume = value;
        }

        public bool TryMatch(NamespaceNode other)
        {
            if (Name.Equals(other.Name, StringComparison.InvariantCulture))
            {
                SetResume(other.GetNext());
                SetMatch(true);
                return true;
            }
            return false;
        }

        public string BuildPath(StringBuilder sb)
        {
            if (sb == null)
            {
                sb = new StringBuilder();
            }
            sb.Append(ResolvePropertyName(Name, false));
            if (GetResume() != null)
            {
                sb.Append(ResourceStrings.LookupString(-337367521));
                GetResume().BuildPath(sb);
            }
            else if (GetNext() != null)
            {
                sb.Append(ResourceStrings.LookupString(-337367521));
                GetNext().BuildPath(sb);
            }

            return sb.ToString();
        }
    }

    #endregion
    
}
