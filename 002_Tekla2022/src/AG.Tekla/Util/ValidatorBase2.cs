/*
 * FluentValidation base validator that turns a null context or null instance into a single failure
 * without running rules. It writes grouped failures only for top-level contexts, and
 * ValidateAndReport also reports failures with the given message button.
 */
using FluentValidation;
using FluentValidation.Results;

internal abstract class ValidatorBase2<T> : AbstractValidator<T>
{
    public ValidationResult ValidateAndReport(T aInstance, MessageButton aButton)
    {
        // This overload builds a context and goes through the override below, so failures are both
        // written and reported.
        var result = base.Validate(aInstance);
        if (!result.IsValid)
            ValidationFormatter.Report(result.Errors, aButton);
        return result;
    }

    public override ValidationResult Validate(ValidationContext<T> aContext)
    {
        if (aContext == null || aContext.InstanceToValidate == null)
        {
            var emptyResult = new ValidationResult();
            var failure = new ValidationFailure();
            failure.ErrorMessage = string.Format(StringPool.GetString(744362686), this);
            emptyResult.Errors.Add(failure);
            return emptyResult;
        }

        var result = base.Validate(aContext);
        // Child contexts skip the grouped write, so only the top-level call writes failures.
        if (!result.IsValid && !aContext.IsChildContext)
            ValidationFormatter.WriteGroupedFailures(result.Errors, this, aContext.InstanceToValidate);
        return result;
    }
}
