/*
 * Binds an enum type with its label entries and reports TypeKind.Enum from CreateBinder.
 */
using System.Linq;

internal sealed class EnumTypeInfo : TypeBinding
{
    private readonly string _name;

    public LabelEntry[] Values;

    public EnumTypeInfo(System.Type type, LabelEntry[] values)
        : base(type)
    {
        // The contract name is computed once here, and Name returns this cached string.
        _name = SchemaTypeFactory.CreateContract(type, FilterFlags.All).Name();
        Values = values;
    }

    public override string Name
    {
        get
        {
            return _name;
        }
    }

    public override TypeKind CreateBinder()
    {
        return TypeKind.Enum;
    }
}
