/*
 * Validates abstract plugin data: Guid and Name must be non-null and non-empty, and Name must
 * contain no control character.
 */
using Calbedex.Plugins.Core.Shared.Models;
using FluentValidation;

/// <summary>
/// Validator für die abstrakten Daten
/// </summary>
internal sealed class AbstractDataValidator : EntityValidator2<Plugin_AbstractData>
{
	/// <summary>
	/// Konstruktor
	/// </summary>
	public AbstractDataValidator()
	{
		RuleFor(m => m.Guid).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage(m => "GUID ERROR! " + m?.Name);
		RuleFor(m => m.Name).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage(m => "NAME ERROR! " + m?.Guid);
		// This is a separate rule, so it is evaluated independently of the Stop cascade above.
		RuleFor(m => m.Name).Must(x => !TextHelper.HasControlChar(x)).WithMessage(m => CommandFactory.Create(m.Name).ToAllowedName());
	}
}
