/// <summary>
/// Adds nothing to BaseValidator; it only fixes its type argument to RequestState.
/// </summary>
internal sealed class ConfigurationHost : BaseValidator<RequestState>
{
}
