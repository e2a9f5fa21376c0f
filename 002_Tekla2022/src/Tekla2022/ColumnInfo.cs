/*
 * Describes one named column by its type and a required flag. Every type classification is
 * computed once in the constructor through NameFormatter checks and then handed out by getter
 * methods. The four-argument constructor builds on the three-argument one and then marks an
 * override.
 */
using System;

internal struct ColumnInfo
{
    public Type ValueType;
    public string ColumnName;
    private readonly bool isSimpleType;
    private readonly bool isCollectionType;
    private readonly bool isNullableEnum;
    private readonly bool isNullableSimple;
    private readonly bool hasOverride;
    private readonly string overrideId;
    private readonly bool isRequired;
    private readonly bool isIgnored;

    public ColumnInfo(string name, Type type, bool required)
    {
        ValueType = type;
        ColumnName = name;
        isSimpleType = NameFormatter.lyy(ValueType);
        isCollectionType = NameFormatter.lyx(ValueType);
        // The && keeps Nullable.GetUnderlyingType from being used unless lyw accepts the type,
        // since it returns null for types that are not Nullable<T>.
        isNullableEnum = NameFormatter.lyw(ValueType)
              && Nullable.GetUnderlyingType(ValueType).IsEnum;
        isNullableSimple = NameFormatter.lyw(ValueType)
              && NameFormatter.lyz(Nullable.GetUnderlyingType(ValueType));
        hasOverride = false;
        overrideId = null;
        isRequired = required;
        isIgnored = NameFormatter.lzd(ValueType);
    }

    public ColumnInfo(string name, Type type, bool required, string id)
    {
        // Assigning this runs the three-argument constructor first, so only the override fields
        // differ.
        this = new ColumnInfo(name, type, required);
        hasOverride = true;
        // An empty or whitespace id is stored as null while hasOverride stays true.
        overrideId = string.IsNullOrWhiteSpace(id) ? null : id;
    }

    public bool IsSimpleType()
    {
        return isSimpleType;
    }

    public bool IsCollectionType()
    {
        return isCollectionType;
    }

    public bool IsNullableEnum()
    {
        return isNullableEnum;
    }

    public bool IsNullableSimple()
    {
        return isNullableSimple;
    }

    public bool IsComplexType()
    {
        // True only when lyy accepted the type and lyx did not.
        if (IsSimpleType())
        {
            return !IsCollectionType();
        }
        return false;
    }

    public bool HasOverride()
    {
        return hasOverride;
    }

    public string GetOverrideId()
    {
        return overrideId;
    }

    public bool IsRequired()
    {
        return isRequired;
    }

    public bool IsIgnored()
    {
        return isIgnored;
    }
}
