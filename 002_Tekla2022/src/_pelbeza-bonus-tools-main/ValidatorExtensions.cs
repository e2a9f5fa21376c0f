using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using FluentValidation;
using FluentValidation.Results;

/// <summary>
/// Validator extensions
/// </summary>
internal static class ValidatorExtensions
{
    /// <summary>
    ///   Validate list of items in one go and report the results.
    /// </summary>
    /// <typeparam name="T">item type</typeparam>
    /// <param name="validator">validator</param>
    /// <param name="items">items to be validated</param>
    /// <returns>list of ValidationResult, one per item</returns>
    public static List<ValidationResult> ValidateAllAndLog<T>(this AbstractValidator<T> validator, List<T> items)
    {
        var results = ValidateEach(validator, items);
        ValidationFormatter.Report(results, MessageButton.PrimaryButton);
        return results;
    }

    /// <summary>
    /// Validate list of items in one go.
    /// </summary>
    /// <typeparam name="T">item type</typeparam>
    /// <param name="validator">validator</param>
    /// <param name="items">items to be validated</param>
    /// <returns>list of ValidationResult, one per item</returns>
    public static List<ValidationResult> ValidateEach<T>(this AbstractValidator<T> validator, List<T> items)
    {
        var results = new List<ValidationResult>();
        if (items == null)
            return results;

        foreach (T item in items)
        {
            results.Add(validator.Validate(item));
        }

        return results;
    }

    /// <summary>
    /// Validate one item in one go.
    /// </summary>
    /// <typeparam name="T">item type</typeparam>
    /// <param name="validator">validator</param>
    /// <param name="item">item to be validated</param>
    /// <returns></returns>
    public static ValidationResult ValidateItem<T>(this AbstractValidator<T> validator, T item)
    {
        //
        // Wrap in list
        //
        var items = new List<T>();
        items.Add(item);
        return ValidateEach(validator, items).SingleOrDefault();
    }

    /// <summary>
    /// Verify whether one or more validation results are not valid
    /// </summary>
    /// <param name="results">validation results</param>
    /// <returns></returns>
    public static bool AnyInvalid(this List<ValidationResult> results)
    {
        return results.Any(x => !x.IsValid);
    }

    /// <summary>
    /// Validate the provided list of items and separate the ones that fail the validation
    /// if an item has errors, it is skipped - and its first error is in the out variable.
    /// </summary>
    /// <typeparam name="T">item type - can be anything</typeparam>
    /// <param name="validator">TypeValidator</param>
    /// <param name="items">list - can be of any type</param>
    /// <param name="errs">first error of each failing item</param>
    /// <returns>list of valid items</returns>
    public static List<T> ValidateAndSplit<T>(this AbstractValidator<T> validator, List<T> items, out List<Tuple<ValidationFailure, T>> errs)
    {
        errs = new List<Tuple<ValidationFailure, T>>();

        var validItems = new List<T>();

        if (items == null)
            return validItems;

        foreach (var item in items)
        {
            var errors = validator.Validate(item).Errors.Where(fv => fv.Severity == Severity.Error).ToList();

            if (errors.Any())
            {
                Logger.LogError(string.Format("{0} item has serious errors.", item), null);
                errs.Add(new Tuple<ValidationFailure, T>(errors[0], item)); //cuts off to first error
            }
            else
            {
                validItems.Add(item);
            }
        }
        return validItems;
    }

    /// <summary>
    /// Validate the provided list of items and remove the ones that fail the validation
    /// if the item has errors, it is skipped - and the error messages are logged.
    /// </summary>
    /// <typeparam name="T">item type - can be anything</typeparam>
    /// <param name="validator">TypeValidator</param>
    /// <param name="items">list - can be of any type</param>
    /// <returns>list of valid items</returns>
    public static List<T> ValidateAndKeepValid<T>(this AbstractValidator<T> validator, List<T> items)
    {
        var validItems = new List<T>();

        if (items == null)
            return validItems;

        var errorMessage = string.Empty;
        foreach (var item in items)
        {
            var errors = validator.Validate(item).Errors.Where(fv => fv.Severity == Severity.Error).ToList();

            if (errors.Any())
            {
                // item has serious errors - cannot be processed further...
                Logger.LogError(string.Format("{0} item has serious errors.", item), null);
                foreach (var error in errors)
                {
                    var currentErrorMessage = string.Format("{0} item has serious errors: {1}", item, error.ErrorMessage);
                    Logger.LogError(currentErrorMessage, null);
                    errorMessage = errorMessage + currentErrorMessage + "\n";
                }
                continue;
            }

            validItems.Add(item);
        }
        return validItems;
    }

    /// <summary>
    /// Validate one item in one go and throw when it is not valid
    /// </summary>
    /// <typeparam name="T">item type</typeparam>
    /// <param name="validator">validator</param>
    /// <param name="item">item to be validated</param>
    public static void ValidateOrThrow<T>(this IValidator<T> validator, T item)
    {
        var validationResult = validator.Validate(item);

        if (validationResult.IsValid) return;

        var exception = new ValidationException(validationResult.Errors);

        throw new ArgumentException(exception.Message, exception);
    }

    /// <summary>
    /// Defines a validator on a collection whose number of elements must stay below the given count.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TElement"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <param name="count">number of elements the list must stay below</param>
    /// <returns></returns>
    public static IRuleBuilderOptions<T, IList<TElement>> MustHaveMinimumCount<T, TElement>(this IRuleBuilder<T, IList<TElement>> ruleBuilder, int count)
    {
        return ruleBuilder
            .Must(list => list.Count < count)
            .WithMessage(CommandFactory.mus.__n491ece08d252976eeff24f75());
    }

    /// <summary>
    /// Defines a validator on a property whereby the value must end with one of the given suffixes
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <param name="suffixes">valid suffixes</param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, string> MustEndWithAny<T>(this IRuleBuilder<T, string> ruleBuilder, List<string> suffixes)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            if (!suffixes.Any(suffix => value != null && value.EndsWith(suffix)))
            {
                context.AddFailure(StringPool.GetString(744363445) + value + StringPool.GetString(744363433) + string.Join(StringPool.GetString(744408340), suffixes));
            }
        });
    }

    /// <summary>
    /// Defines a validator on a property whereby the value must not end with any of the given suffixes
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <param name="suffixes">forbidden suffixes</param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, string> MustNotEndWithAny<T>(this IRuleBuilder<T, string> ruleBuilder, List<string> suffixes)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            if (suffixes.Any(suffix => value != null && value.EndsWith(suffix)))
            {
                context.AddFailure(StringPool.GetString(744363445) + value + StringPool.GetString(744363504) + string.Join(StringPool.GetString(744408340), suffixes));
            }
        });
    }

    /// <summary>
    /// Defines a validator on a property that fails when the value is not contained in the given collection.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <param name="values">collection of values</param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, T2> MustBeInCollection<T, T2>(this IRuleBuilder<T, T2> ruleBuilder, ICollection<T2> values)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            if (!values.Contains(value))
            {
                context.AddFailure(string.Format(StringPool.GetString(744363318), value));
            }
        });
    }

    /// <summary>
    /// Defines a validator on a property that fails when the value is contained in the given collection.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <param name="excluded">collection of values</param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, T2> MustNotBeInCollection<T, T2>(this IRuleBuilder<T, T2> ruleBuilder, ICollection<T2> excluded)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            if (excluded.Contains(value))
            {
                context.AddFailure(string.Format(StringPool.GetString(744363345), value));
            }
        });
    }

    /// <summary>
    /// Defines a validator on a property where the predicate must be satisfied.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <param name="predicate">predicate to be satisfied</param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, T2> MustSatisfy<T, T2>(this IRuleBuilder<T, T2> ruleBuilder, Func<T2, bool> predicate)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            if (!predicate(value))
            {
                context.AddFailure(string.Format(StringPool.GetString(744363364), value));
            }
        });
    }

    /// <summary>
    /// Defines a validator on a collection where each item must satisfy the predicate.
    /// Every item that does not satisfy it gets its own failure.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TElement"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <param name="predicate">predicate to be satisfied</param>
    /// <param name="message">message for the failing items</param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, IList<TElement>> MustEachSatisfy<T, TElement>(this IRuleBuilder<T, IList<TElement>> ruleBuilder, Func<TElement, bool> predicate, string message)
    {
        return ruleBuilder.Custom((list, context) =>
        {
            var failing = list.Where(element => !predicate(element));
            if (failing.Any())
            {
                foreach (var element in failing)
                {
                    context.AddFailure(string.Format(StringPool.GetString(744376846), message, element));
                }
            }
        });
    }

    /// <summary>
    /// Applies a condition to the rule that is never met, so the rule is never applied.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <returns></returns>
    public static IRuleBuilderOptions<T, TProperty> NeverApply<T, TProperty>(this IRuleBuilderOptions<T, TProperty> ruleBuilder)
    {
        return ruleBuilder.When(x => false, ApplyConditionTo.AllValidators);
    }

    /// <summary>
    /// Validator for valid GUID's
    /// 
    /// Guid must not be empty
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, string> MustBeValidGuid<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            if (string.IsNullOrEmpty(value))
            {
                context.AddFailure(StringPool.GetString(744363161) + value + StringPool.GetString(744363147));
            }
            if (value == Guid.Empty.ToString())
            {
                context.AddFailure(StringPool.GetString(744363161) + value + StringPool.GetString(744363179));
            }
        });
    }

    /// <summary>
    /// Defines a validator on a collection where each inner item is unique.
    /// Only returns errors on the items that are duplicates.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TElement"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, IList<TElement>> MustBeDistinct<T, TElement>(this IRuleBuilder<T, IList<TElement>> ruleBuilder) where TElement : IComparable
    {
        return ruleBuilder.Custom((list, context) =>
        {
            if (list == null)
                return;

            if (list.Distinct().Count() != list.Count)
            {
                var duplicates = list
                    .GroupBy(x => x)
                    .Where(group => group.Count() > 1)
                    .Select(group => group.Key)
                    .ToList();
                var joined = string.Join(StringPool.GetString(744408340), duplicates);
                context.AddFailure(StringPool.GetString(744363216) + joined);
            }
        });
    }

    /// <summary>
    /// Validator that fails when the value contains a control character.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ruleBuilder"></param>
    /// <returns></returns>
    public static IRuleBuilderOptionsConditions<T, string> MustBeSingleCharacter<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            char? controlChar;
            if (TextHelper.TryGetFirstControlChar(value, out controlChar))
            {
                context.AddFailure(string.Format(StringPool.GetString(744363241), value, controlChar));
            }
        });
    }
}

/// <summary>
/// Exception containing an HTTP status code
/// </summary>
internal sealed class HttpStatusException : Exception
{
    private HttpStatusCode statusCode;

    /// <summary>
    ///   Exception containing an HTTPStatusCode
    /// </summary>
    /// <param name="message">information to the user</param>
    /// <param name="statusCode">webstatuscode</param>
    /// <param name="inner">trace inner exception to the user</param>
    public HttpStatusException(string message, HttpStatusCode statusCode, Exception inner) :
        base(message, inner)
    {
        SetStatusCode(statusCode);
    }

    /// <summary>
    /// Exception containing an HTTPStatusCode
    /// </summary>
    /// <param name="message">information to the user</param>
    /// <param name="statusCode">webstatuscode</param>
    public HttpStatusException(string message, HttpStatusCode statusCode) : base(message)
    {
        SetStatusCode(statusCode);
    }

    /// <summary>
    /// return status code
    /// </summary>
    /// <returns></returns>
    public HttpStatusCode StatusCode()
    {
        return statusCode;
    }

    /// <summary>
    /// set the status code
    /// </summary>
    /// <param name="statusCode"></param>
    public void SetStatusCode(HttpStatusCode statusCode)
    {
        this.statusCode = statusCode;
    }
}
