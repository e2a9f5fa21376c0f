/// <summary>
/// The settings of a "create view" request, checked by <see cref="CreateConfigurationValidator"/>.
/// </summary>
internal sealed class CreateViewConfiguration
{
}
