/// <summary>
/// Supplies the structure as ImportOptions.
/// </summary>
internal interface IStructureProvider {
    ImportOptions GetStructure();
}
