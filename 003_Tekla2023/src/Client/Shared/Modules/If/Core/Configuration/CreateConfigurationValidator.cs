using System.Collections.Generic;

/// <summary>
/// Handles validation of create view configuration settings.
/// </summary>
internal sealed class CreateConfigurationValidator : BaseValidator<CreateViewConfiguration>
{
	private readonly List<string> allowedViewNames;
}
