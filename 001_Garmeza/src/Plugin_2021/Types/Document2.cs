/// <summary> The kind of Calbedex product that a document (an export record's owner) belongs to; see ProductTypeExtensions.ToProductKind. </summary>
public enum Document2
{
    Build = 0,
    FM = 1,
    Apartment = 2
}
