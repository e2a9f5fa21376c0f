/// <summary>
/// The kind of a property value as the service names it; KindExtensions.ToDisplayKind maps it to PropertyType.
/// </summary>
internal enum DisplayKindCode
{
    Text,
    Date,
    List
}
