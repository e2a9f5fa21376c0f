internal static class PropertyTypeExtensions
{
    internal static PropertyKind ToPropertyType(this FieldMetadata metadata)
    {
        switch (metadata)
        {
            case FieldMetadata.Text:
                return PropertyKind.Text;
            case FieldMetadata.Date:
                return PropertyKind.Date;
            case FieldMetadata.List:
                return PropertyKind.List;
            default:
                return PropertyKind.Unknown;
        }
    }
}
