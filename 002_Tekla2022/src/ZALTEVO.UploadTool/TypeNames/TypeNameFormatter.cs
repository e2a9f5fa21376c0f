/*
 * Builds flat type names for the version-key model. TypeNameFormatter joins a type's declaring
 * type name, its base name without the generic arity marker, and its formatted generic arguments
 * into one string, recursing through collection, nullable and nested generic arguments.
 * ParenthesizedTypeName wraps another key's name in fixed pool strings, with one form for
 * composite keys and another for all other keys. Both classes report themselves as their own
 * parent, are not read-only, and give as source a composite of themselves plus a ChildNode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class TypeNameFormatter : NamedItem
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

    public sealed override string Name()
    {
        // For a nested Outer.Inner<int>, this gives the sanitized "Outer", then "Inner", then the
        // formatted argument, with no separators between them.
        return outerName + name + genericArguments;
    }

    public sealed override IReadOnlyList<string> Aliases()
    {
        return new List<string> { Name() };
    }

    public sealed override IVersionKey GetParent()
    {
        return this;
    }

    public sealed override IVersionKey Source()
    {
        return new CompositeItem(new IVersionKey[] { this, new ChildNode() });
    }

    public sealed override bool IsReadOnly()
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
            // Generic type names carry a backtick and an arity, as in "Inner`1", which is cut here
            // to "Inner".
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
        // Arguments are joined with no separator, so Dictionary<string, int> gives its two
        // formatted names back to back.
        return arguments.Aggregate(string.Empty, (left, right) => left + right);
    }

    private static string FormatType(Type type)
    {
        // Collections and nullables add a prefix and then recurse on the item or underlying type,
        // so a list of nullable values carries both prefixes in that order.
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

    private static string FormatType(IVersionKey token)
    {
        if (token is CompositeItem composite)
        {
            // Composites, such as those made by Source(), are unwrapped to their first item that
            // is not a ChildNode.
            return FormatType(composite.Items.First(item => !(item is ChildNode)));
        }

        if (token is TypeNameFormatter formatter)
        {
            // Another formatter contributes its base name and arguments, but not its declaring
            // type name.
            return formatter.name + formatter.genericArguments;
        }

        return NameFormatter.Sanitize(token.Name());
    }
}

internal sealed class ParenthesizedTypeName : NamedItem
{
    public readonly IVersionKey inner;

    public ParenthesizedTypeName(IVersionKey inner)
    {
        this.inner = inner;
    }

    public sealed override string Name()
    {
        if (inner is CompositeItem composite)
        {
            return StringPool.GetString(744394907) + composite.Name() + StringPool.GetString(744461221);
        }

        return inner.Name() + StringPool.GetString(744461275);
    }

    public sealed override IReadOnlyList<string> Aliases()
    {
        return inner.Aliases();
    }

    public sealed override IVersionKey GetParent()
    {
        return this;
    }

    public sealed override IVersionKey Source()
    {
        return new CompositeItem(new IVersionKey[] { this, new ChildNode() });
    }

    public sealed override bool IsReadOnly()
    {
        return false;
    }
}
