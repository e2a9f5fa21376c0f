/// <summary> What a FieldDescriptor stands for: a whole value (the default), a primitive, an enum, an object, a complex type or a collection. </summary>
internal enum FieldCategory
{
    whole = 0,
    Primitive,
    Enum,
    Object,
    Complex,
    Collection
}
