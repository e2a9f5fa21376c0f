/// <summary>
/// The kind of a field for the schema writer (FieldDescriptor picks its format name from it).
/// The CLR number, date, text and id kinds share the format of the JSON kind that carries them.
/// </summary>
internal enum PropertyKind2
{
    String = 0,
    Number = 1,
    Boolean = 2,
    Enum = 3,
    Binary = 4,
    BinaryLink = 5,
    LargeString = 6,
    TadLink = 7,
    Dictionary = 8,
    Integer = Number,
    UnsignedInteger = String,
    Text = String,
    Date = String,
    Guid = String,
    Void = Dictionary
}
