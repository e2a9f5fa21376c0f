/// <summary>
/// Closes EntityValidator2 over BuildingModelSource and adds no members of its own.
/// </summary>
internal sealed class EntityValidator : EntityValidator2<BuildingModelSource>
{
}
