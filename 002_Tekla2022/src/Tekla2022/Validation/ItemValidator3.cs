/// <summary>
/// Validates WebFileRecord items using the behaviour of EntityValidator2.
/// </summary>
internal sealed class ItemValidator3 : EntityValidator2<WebFileRecord>
{
}
