/// <summary> The kind of value a column holds (ColumnDescriptor.MetadataType); ToPropertyType maps it to a PropertyKind. </summary>
internal enum FieldMetadata
{
    None = 0,
    Text,
    Date,
    List
}
