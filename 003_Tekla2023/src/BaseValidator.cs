/*
 * Extends FluentValidation's AbstractValidator so that a null context or instance returns one
 * failure without running the rules. Failed top-level validations are reported through
 * ValidationReporter, and ValidateAndLog reports the whole result using the caller's message box
 * options.
 */
using FluentValidation;
using FluentValidation.Results;

internal abstract class BaseValidator<T> : AbstractValidator<T>
{
    /// <inheritdoc />
    public override ValidationResult Validate(ValidationContext<T> context)
    {
        if (context == null || context.InstanceToValidate == null)
        {
            // A null context or instance gives a result with one failure, whose message formats
            // this validator into a string-table text.
            var nullResult = new ValidationResult();
            var nullFailure = new ValidationFailure
                                  {
                                      ErrorMessage = string.Format(StringTable.GetString(-260652174), this)
                                  };
            nullResult.Errors.Add(nullFailure);
            return nullResult;
        }

        var result = base.Validate(context);

        if (!result.IsValid)
        {
            // Child contexts skip reporting, so each nested validator does not report the same
            // failures again.
            if (!context.IsChildContext)
            {
                ValidationReporter.ReportFailures(result.Errors, this, context.InstanceToValidate);
            }
        }

        return result;
    }

    /// <summary>
    /// Executes validation.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="options">The message box options.</param>
    /// <returns>The validation result.</returns>
    public ValidationResult ValidateAndLog(T item, MessageBoxOptions options)
    {
        var result = base.Validate(item);
        if (!result.IsValid)
        {
            ValidationReporter.ReportResult(result, options);
        }

        return result;
    }
}
