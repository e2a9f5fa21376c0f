using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FluentValidation;
using FluentValidation.Results;

internal static partial class ValidationFormatter
{
    private static readonly int _bufferSizeForOneClassValidationResult = 500;

    /// <summary>
    /// Formats and logs fluent validations failures, grouped by severity.
    /// </summary>
    /// <param name="failures">The failures.</param>
    /// <param name="itemBeingValidated">The item being validated.</param>
    /// <param name="clazz">The class of the object being validated</param>
    public static void WriteGroupedFailures(List<FluentValidation.Results.ValidationFailure> failures, object itemBeingValidated, object clazz)
    {
        if(failures == null || failures.Count == 0)
        {
            return;
        }

        string header = itemBeingValidated != null
            ? $"Validation Failures for '{itemBeingValidated}':"
            : string.Empty;

        var groupedFailures = failures.GroupBy(failure => failure.Severity);
        foreach(var failureGroup in groupedFailures)
        {
            var message = BuildErrorMessage(failureGroup, header, clazz);
            LogMessage(failureGroup.Key, message);
        }
    }

    private static string BuildErrorMessage(IEnumerable<FluentValidation.Results.ValidationFailure> failures, 
                                         string header, 
                                         object clazz)
    {
        var stringBuilder = new StringBuilder().AppendLine(header);
        foreach(var validationFailure in failures)
        {
            string value = GetValue(clazz, validationFailure.PropertyName);
            AppendFailureValues(validationFailure, stringBuilder, value);
        }
        return stringBuilder.ToString();
    }

    private static string GetValue(object currentObj, string propertyName)
    {
        if(currentObj == null)
        {
            return string.Empty;
        }
        try
        {
            var propertyObject = SystemHelpers.GetPropertyPath(currentObj, propertyName);
            string value = propertyObject?.ToString() ?? string.Empty;
            return value; 
        }
        catch
        {
            return string.Empty;
        }
       
    }

    /// <summary>
    /// Logs the message with a level matching the severity.
    /// </summary>
    /// <param name="severity">The message severity.</param>
    /// <param name="message">The failure message.</param>
    private static void LogMessage(Severity severity, string message)
    {
        switch(severity)
        {
            case Severity.Error:
                Logger.LogFatal(message, null);
                break;
            case Severity.Warning:
                Logger.LogError(message, null);
                break;
            case Severity.Info :
                Logger.LogWarning(message, null);
                break;
            default:
                Logger.LogInfo(message, null);
                break;
        }
    }

    /// <summary>
    /// Builds an error message from a single validation result.
    /// </summary>
    /// <param name="validationResult">The validation result.</param>
    /// <returns>The failure message pieced together from the fluent validation.</returns>
    public static string FormatResult(ValidationResult validationResult)
    {
        var failures = new List<FluentValidation.Results.ValidationResult>
        {
            validationResult
        };

        return FormatResults(failures);
    }

    /// <summary>
    /// Builds an error message for a list of ValidationResults.
    /// </summary>
    /// <param name="validationResults">The validation results.</param>
    /// <returns>The failure message pieced together from the fluent validation.</returns>
    public static string FormatResults(List<FluentValidation.Results.ValidationResult> validationResults)
    {
        List<ValidationFailure> flattenedValidationResults = new List<ValidationFailure>();
        validationResults.ForEach(result => flattenedValidationResults.AddRange(result.Errors));
        return BuildErrorMessageFromFlatValidationResults(flattenedValidationResults);
    }

    /// <summary>
    /// Determines whether the specified text matches the expected value.
    /// </summary>
    /// <param name="messageSeverity">The message severity.</param>
    /// <returns>True if the text matches</returns>
    public static bool IsAffirmative(string messageSeverity)
    {
        if(messageSeverity.ToLower() == "error")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports the validation failures of a result.
    /// </summary>
    /// <param name="result">The result.</param>
    /// <param name="button">The message button.</param>
    public static void Report(ValidationResult result, MessageButton button)
    {
        List<ValidationResult> resultList = new List<ValidationResult> { result };
        Report(resultList, button);
    }

    /// <summary>
    /// Reports the validation failures of several results.
    /// </summary>
    /// <param name="results">The result.</param>
    /// <param name="button">The message button.</param>
    public static void Report(List<ValidationResult> results, MessageButton button)
    {
        List<ValidationFailure> flattenedValidationResults = new List<ValidationFailure>();
        results.ForEach(result => flattenedValidationResults.AddRange(result.Errors));
        Report(flattenedValidationResults, button);
    }

    /// <summary>
    /// Shows the message in a message box.
    /// </summary>
    /// <param name="button">The message button.</param>
    public static void Publish(MessageButton button)
    {
        MessageBoxService.ShowMessageBox(button);
    }

    /// <summary>
    /// Builds the error message from flat validation results.
    /// </summary>
    /// <param name="failures">The failures.</param>
    /// <returns></returns>
    private static string BuildErrorMessageFromFlatValidationResults(List<ValidationFailure> failures)
    {
        ValidationFailure failure = null;
        StringBuilder messageBuilder = new StringBuilder(_bufferSizeForOneClassValidationResult);
        foreach(var item in failures)
        {
            failure = item;
            if(String.IsNullOrEmpty(failure.ErrorMessage))
            {
                continue;
            }
            messageBuilder.AppendLine(failure.ErrorMessage);
        }
        return messageBuilder.ToString();
    }

    /// <summary>
    /// Appends the failure values.
    /// </summary>
    /// <param name="validationFailure">The validation failure.</param>
    /// <param name="stringBuilder">The string builder.</param>
    /// <param name="value">The value.</param>
    private static void AppendFailureValues(ValidationFailure validationFailure, StringBuilder stringBuilder, string value)
    {
        stringBuilder.AppendLine("******************************************");
        AppendField(stringBuilder, "Severity", String.Format($"{validationFailure.Severity}"));
        AppendField(stringBuilder, "Error Message", validationFailure.ErrorMessage);
        AppendField(stringBuilder, "Error Code", validationFailure.ErrorCode);
        AppendField(stringBuilder, "Property Name", validationFailure.PropertyName);
        AppendField(stringBuilder, "Property Value", value);
        AppendField(stringBuilder, "Actual Value", validationFailure.AttemptedValue?.ToString());
        stringBuilder.AppendLine("******************************************");
    }

    /// <summary>
    /// Appends a string formatted line if the valueCandidate contains a non null or empty string.
    /// </summary>
    /// <param name="stringBuilder">The string builder.</param>
    /// <param name="header">The header.</param>
    /// <param name="valueCandidate">The value candidate.</param>
    internal static void AppendField(this StringBuilder stringBuilder, string header, string valueCandidate)
    {
        if(!String.IsNullOrEmpty(valueCandidate))
        {
            stringBuilder.AppendLine($"{header}: {valueCandidate}");
        }
    }
}
