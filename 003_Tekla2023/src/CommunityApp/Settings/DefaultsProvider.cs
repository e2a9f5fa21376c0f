/// <summary>
/// PluginSettings validator that adds nothing beyond what it inherits from BaseValidator.
/// </summary>
internal sealed class DefaultsProvider : BaseValidator<PluginSettings>
{
}
