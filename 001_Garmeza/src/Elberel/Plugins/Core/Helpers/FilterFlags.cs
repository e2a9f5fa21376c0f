using System;

/// <summary>
/// Which members of a type a schema contract takes in and how it names them (SchemaTypeFactory.CreateContract).
/// </summary>
[Flags]
internal enum FilterFlags
{
    None = 0,
    Fields = 1,
    Properties = 2,
    Id = 4,
    Qualified = 8,
    Plain = 16,
    Ordinary = 32,
    Hardcoded = 64,
    COLLECTION = 128,
    All = Fields | Properties,
}
