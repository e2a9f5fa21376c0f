/*
 * Validates a string: it must be non-empty when isRequired is set, and it may never contain a
 * control character.
 */
using FluentValidation;

internal sealed class NonBlankFilter : EntityValidator2<string>
{
   public NonBlankFilter(bool isRequired)
   {
      RuleFor(v => v).NotEmpty().When(v => isRequired);
      RuleFor(v => v).Must(HasNoControlChar);
   }

   private bool HasNoControlChar(string value)
   {
      return !FileNameHelper.ContainsControlChar(value);
   }
}
