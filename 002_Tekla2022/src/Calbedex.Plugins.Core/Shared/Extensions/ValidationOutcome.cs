/*
 * Immutable validation result. Each factory sets one state; only FromValidationResult keeps a
 * FluentValidation result, and only FromMessage keeps text. Unused parts are null or empty
 * strings.
 */
using FluentValidation.Results;

internal sealed class ValidationOutcome
{
    private readonly ValidationState state;
    private readonly FluentValidation.Results.ValidationResult validationResult;
    private readonly string message;
    private readonly string details;

    // private constructor forces use of factory methods
    private ValidationOutcome(ValidationState state,
        FluentValidation.Results.ValidationResult validationResult,
        string message,
        string details)
    {
        this.state = state;
        this.validationResult = validationResult;
        this.message = message;
        this.details = details;
    }

    public ValidationState GetStatus() => state;

    public FluentValidation.Results.ValidationResult GetValidationResult() => validationResult;

    public string GetMessage() => message;

    public string GetDetails() => details;

    /// <summary>
    /// Only the Ok state counts as success, so Warning, Failure and both From… outcomes all return
    /// false.
    /// </summary>
    public bool IsSuccess() => GetStatus() == ValidationState.Ok;

    // Factory methods

    public static ValidationOutcome Success() =>
        new ValidationOutcome(ValidationState.Ok, null, string.Empty, string.Empty);

    /// <summary>
    /// Gives the MissingProject state, with no validation result and empty text.
    /// </summary>
    public static ValidationOutcome Warning() =>
        new ValidationOutcome(ValidationState.MissingProject, null, string.Empty, string.Empty);

    /// <summary>
    /// Gives the MissingProjectId state, with no validation result and empty text.
    /// </summary>
    public static ValidationOutcome Failure() =>
        new ValidationOutcome(ValidationState.MissingProjectId, null, string.Empty, string.Empty);

    /// <summary>
    /// Message and details stay empty, so callers read the errors from GetValidationResult.
    /// </summary>
    public static ValidationOutcome FromValidationResult(FluentValidation.Results.ValidationResult result) =>
        new ValidationOutcome(ValidationState.Other, result, string.Empty, string.Empty);

    public static ValidationOutcome FromMessage(string message, string details) =>
        new ValidationOutcome(ValidationState.Custom, null, message, details);
}
