/// <summary>
/// Caches, for one named member type, flags that SchemaTypeFactory works out once in the
/// constructor, so the getters never repeat those checks. The two nullable flags rely on &amp;&amp;
/// short-circuiting, so Nullable.GetUnderlyingType runs only after IsNullableType has passed. The
/// four-argument constructor chains to the first one and then sets HasFormat to true even when the
/// given format is null or whitespace; in that case GetFormat returns null. A default instance has
/// every flag false and a null Type and Name.
/// </summary>
internal struct MemberTypeInfo
{
    public System.Type Type;
    public string Name;
    private readonly bool isSimple;
    private readonly bool isEnumerable;
    private readonly bool isNullableEnum;
    private readonly bool isNullableSimple;
    private readonly bool hasFormat;
    private readonly string format;
    private readonly bool isRequired;
    private readonly bool isFlagged;

    public MemberTypeInfo(string name, System.Type type, bool required)
    {
        Type = type;
        Name = name;
        isSimple = SchemaTypeFactory.HasGenericArguments(Type);
        isEnumerable = SchemaTypeFactory.IsCollectionType(Type);
        isNullableEnum = SchemaTypeFactory.IsNullableType(Type) && System.Nullable.GetUnderlyingType(Type).IsEnum;
        isNullableSimple = SchemaTypeFactory.IsNullableType(Type) && SchemaTypeFactory.IsPlainValueType(System.Nullable.GetUnderlyingType(Type));
        hasFormat = false;
        format = null;
        isRequired = required;
        isFlagged = SchemaTypeFactory.IsDecimal(Type);
    }

    public MemberTypeInfo(string name, System.Type type, bool required, string format)
        : this(name, type, required)
    {
        hasFormat = true;
        this.format = string.IsNullOrWhiteSpace(format) ? null : format;
    }

    public bool IsSimple() => isSimple;

    public bool IsEnumerable() => isEnumerable;

    public bool IsNullableEnum() => isNullableEnum;

    public bool IsNullableSimple() => isNullableSimple;

    public bool IsSimpleNonCollection() => IsSimple() && !IsEnumerable();

    public bool HasFormat() => hasFormat;

    public string GetFormat() => format;

    public bool IsRequired() => isRequired;

    public bool IsFlagged() => isFlagged;
}
