/// <summary>
/// The kind of a model element or property binding.
/// </summary>
public enum ElementKind
{
    Undefined,
    Generic,
    Misc,
    Other,
    Attribute,
    Quantity,
    Location,
    Status,
    Reference,
    Template,
    Custom,
    Wall,
    Beam,
    Column
}
