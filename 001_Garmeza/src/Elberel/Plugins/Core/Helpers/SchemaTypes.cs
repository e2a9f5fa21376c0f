using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>The script type of a C# enum: named after the enum, its members are the allowed values.</summary>
internal sealed class EnumSchema : NamedItem
{
    private readonly Type enumType;

    public EnumSchema(Type enumType)
    {
        this.enumType = enumType ?? throw new ArgumentNullException(nameof(enumType));
    }

    public sealed override string Name() => enumType.Name;

    public sealed override IReadOnlyList<string> Aliases() => Enum.GetNames(enumType).ToList();

    public sealed override IVersionKey GetParent() => this;

    public sealed override IVersionKey Source() => new CompositeChoice(new IVersionKey[] { this, new ChildNode() });

    public sealed override bool IsReadOnly() => false;
}

/// <summary>The script type of a C# floating point number (float, double, decimal).</summary>
internal sealed class FloatSchema : NamedItem
{
    public sealed override string Name() => "number";

    public sealed override IReadOnlyList<string> Aliases() => new List<string>();

    public sealed override IVersionKey GetParent() => this;

    public sealed override IVersionKey Source() => new CompositeChoice(new IVersionKey[] { this, new ChildNode() });

    public sealed override bool IsReadOnly() => false;
}

/// <summary>The script type of a C# dictionary: an object indexed by the key type whose values have the value type.</summary>
internal sealed class NullableValueSchema : NamedItem
{
    private readonly IVersionKey key;
    private readonly IVersionKey value;

    public NullableValueSchema(IVersionKey key, IVersionKey value)
    {
        this.key = key;
        this.value = value;
    }

    public sealed override string Name() => "{ [key: " + key.Name() + "]: " + value.Name() + " }";

    public sealed override IReadOnlyList<string> Aliases() => new List<string>();

    public sealed override IVersionKey GetParent() => this;

    public sealed override IVersionKey Source() => new CompositeChoice(new IVersionKey[] { this, new ChildNode() });

    public sealed override bool IsReadOnly() => false;
}

/// <summary>The script type of a C# class or struct: named after the type (a generic type without its arity mark).</summary>
internal sealed class ObjectSchema : NamedItem
{
    private readonly Type type;

    public ObjectSchema(Type type)
    {
        this.type = type ?? throw new ArgumentNullException(nameof(type));
    }

    public sealed override string Name()
    {
        int mark = type.Name.IndexOf('`');
        return mark < 0 ? type.Name : type.Name.Substring(0, mark);
    }

    public sealed override IReadOnlyList<string> Aliases() => new List<string>();

    public sealed override IVersionKey GetParent() => this;

    public sealed override IVersionKey Source() => new CompositeChoice(new IVersionKey[] { this, new ChildNode() });

    public sealed override bool IsReadOnly() => false;
}
