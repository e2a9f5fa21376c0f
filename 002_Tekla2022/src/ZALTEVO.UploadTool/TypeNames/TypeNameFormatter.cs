using System;
using System.Collections.Generic;
using System.Linq;

internal class TypeNameFormatter : NamedEntity
{
    public readonly string outerName;
    private readonly string name;
    private readonly string genericArguments;

    public TypeNameFormatter(Type type)
    {
        name = GetBaseName(type);
        outerName = GetOuterName(type);
        genericArguments = GetGenericArguments(type);
    }

    public sealed override string GetVersion()
    {
        return outerName + name + genericArguments;
    }

    public sealed override IReadOnlyList<string> GetTags()
    {
        return new List<string> { GetVersion() };
    }

    public sealed override IVersionToken Next()
    {
        return this;
    }

    public sealed override IVersionToken CreateWithValue()
    {
        return new CompositeItem(new IVersionToken[] { this, new LeafNode() });
    }

    public sealed override bool IsNewer()
    {
        return false;
    }

    private static string GetOuterName(Type type)
    {
        var outer = type.DeclaringType?.Name ?? string.Empty;
        return NameFormatter.Sanitize(outer);
    }

    private static string GetBaseName(Type type)
    {
        var result = type.Name;
        if (type.IsGenericType)
        {
            int index = result.IndexOf('`');
            result = type.Name.Substring(0, index);
        }

        return result;
    }

    private static string GetGenericArguments(Type type)
    {
        if (!type.IsGenericType)
        {
            return string.Empty;
        }

        var arguments = type.GetGenericArguments()
            .Select(t => FormatType(t))
            .Select(n => NameFormatter.Sanitize(n));
        return arguments.Aggregate(string.Empty, (left, right) => left + right);
    }

    private static string FormatType(Type type)
    {
        if (NameFormatter.IsCollection(type))
        {
            var itemType = NameFormatter.GetCollectionItemType(type);
            return StringPool.GetString(744461305) + FormatType(itemType);
        }

        if (NameFormatter.IsNullable(type))
        {
            var underlying = Nullable.GetUnderlyingType(type);
            return StringPool.GetString(744461292) + FormatType(underlying);
        }

        return FormatType(NameFormatter.CreateToken(type, NameFormat.Full));
    }

    private static string FormatType(IVersionToken token)
    {
        if (token is CompositeItem composite)
        {
            return FormatType(composite.Items.First(item => !(item is LeafNode)));
        }

        if (token is TypeNameFormatter formatter)
        {
            return formatter.name + formatter.genericArguments;
        }

        return NameFormatter.Sanitize(token.GetVersion());
    }
}

internal sealed class ParenthesizedTypeName : NamedEntity
{
    public readonly IVersionToken inner;

    public ParenthesizedTypeName(IVersionToken inner)
    {
        this.inner = inner;
    }

    public sealed override string GetVersion()
    {
        if (inner is CompositeItem composite)
        {
            return StringPool.GetString(744394907) + composite.GetVersion() + StringPool.GetString(744461221);
        }

        return inner.GetVersion() + StringPool.GetString(744461275);
    }

    public sealed override IReadOnlyList<string> GetTags()
    {
        return inner.GetTags();
    }

    public sealed override IVersionToken Next()
    {
        return this;
    }

    public sealed override IVersionToken CreateWithValue()
    {
        return new CompositeItem(new IVersionToken[] { this, new LeafNode() });
    }

    public sealed override bool IsNewer()
    {
        return false;
    }
}
