/*
 * Extension methods that run FluentValidation validators over lists of items or single values, and
 * add custom property rules whose failures build their messages from StringTable entries. The list
 * helpers split, filter or report per-item results, counting only failures of Severity.Error as
 * invalid and passing items with only warnings or info. ValidateAllAndReport validates through
 * ValidateEach and then passes the results to ErrorReporter; ValidateItem reuses ValidateEach on a
 * one-element list.
 */
using FluentValidation;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;

internal static class ValidatorExtensions
{
    public static List<ValidationResult> ValidateAllAndReport<T>(this AbstractValidator<T> validator, List<T> items)
    {
        // Results are built before reporting, and the same list is returned, so callers can still
        // check them with HasInvalidResult.
        List<ValidationResult> results = validator.ValidateEach(items);
        ErrorReporter.dzj(results, MessageBoxOptions.Primary);
        return results;
    }

    /// <summary>
    /// One result is produced per item, in input order and including valid ones, so index i of the
    /// output matches item i of the input.
    /// </summary>
    public static List<ValidationResult> ValidateEach<T>(this AbstractValidator<T> validator, List<T> items)
    {
        List<ValidationResult> results = new List<ValidationResult>();
        // A null list yields an empty result list, not an exception.
        if (items == null)
        {
            return results;
        }
        foreach (T item in items)
        {
            results.Add(validator.Validate(item));
        }
        return results;
    }

    public static ValidationResult ValidateItem<T>(this AbstractValidator<T> validator, T item)
    {
        List<T> items = new List<T>();
        items.Add(item);
        // The list always has exactly one element, so SingleOrDefault returns that item's result.
        return validator.ValidateEach(items).SingleOrDefault();
    }

    public static bool HasInvalidResult(this List<ValidationResult> results)
    {
        return results.Any(result => !result.IsValid);
    }

    /// <summary>
    /// Splits items into a valid list, returned, and an invalid list, assigned to the out
    /// parameter; both are created before the null check, so the out list is never null.
    /// </summary>
    public static List<T> SplitValidItems<T>(
        this AbstractValidator<T> validator,
        List<T> items,
        out List<Tuple<ValidationFailure, T>> invalidItems)
    {
        List<T> validItems = new List<T>();
        invalidItems = new List<Tuple<ValidationFailure, T>>();
        if (items == null)
            return validItems;
        foreach (T item in items)
        {
            // Only Error severity counts, so an item whose failures are all warnings goes into the
            // valid list.
            List<ValidationFailure> errors = validator.Validate(item).Errors
                .Where(failure => failure.Severity == Severity.Error)
                .ToList();
            if (errors.Any())
            {
                Logger.lxt(string.Format(StringTable.GetString(-260652037), (object) item), null);
                // Only the first error is kept for each invalid item; the others are dropped. For
                // example, an item failing three rules yields one tuple holding the first of those
                // failures.
                invalidItems.Add(new Tuple<ValidationFailure, T>(errors[0], item));
            }
            else
                validItems.Add(item);
        }
        return validItems;
    }

    /// <summary>
    /// Works like SplitValidItems but drops invalid items instead of returning them, logging each
    /// of their Error-level failures instead.
    /// </summary>
    public static List<T> FilterValidItems<T>(this AbstractValidator<T> validator, List<T> items)
    {
        List<T> validItems = new List<T>();
        if (items == null)
        {
            return validItems;
        }
        foreach (T item in items)
        {
            List<ValidationFailure> errors = validator.Validate(item).Errors
                .Where(failure => failure.Severity == Severity.Error)
                .ToList();
            if (errors.Any())
            {
                Logger.lxt(string.Format(StringTable.GetString(-260652037), (object) item), null);
                // One log line per failure, after the per-item line, so an item failing two rules
                // produces three log entries.
                foreach (ValidationFailure failure in errors)
                {
                    string message = string.Format(StringTable.GetString(-260652125), (object) item, (object) failure.ErrorMessage);
                    Logger.lxt(message, null);
                }
            }
            else
                validItems.Add(item);
        }
        return validItems;
    }

    /// <summary>
    /// Any failure, at any severity, makes the result invalid and throws.
    /// </summary>
    public static void ValidateOrThrow<T>(this IValidator<T> validator, T instance)
    {
        ValidationResult result = validator.Validate(instance);
        if (result.IsValid)
            return;
        // The ValidationException is built only to produce its combined message; it then becomes
        // the inner exception of the ArgumentException that is thrown.
        ValidationException exception = new ValidationException(result.Errors);
        throw new ArgumentException(exception.Message, exception);
    }

    public static IRuleBuilderOptions<T, IList<TElement>> MustHaveMinimumCount<T, TElement>(this IRuleBuilder<T, IList<TElement>> ruleBuilder, int minimumCount)
    {
        return ruleBuilder
            .Must(list => list.Count < minimumCount)
            .WithMessage(MessageFactory.ErrorMessages.__nd8b6a5df4b3599cb60a9c1ae());
    }

    public static IRuleBuilderOptionsConditions<T, string> MustEndWithAnyOf<T>(
        this IRuleBuilder<T, string> ruleBuilder,
        List<string> suffixes)
    {
        // EndsWith without a comparison argument is culture-sensitive and case-sensitive; with
        // suffixes [".ifc", ".dwg"], "a.dwg" passes and "a.DWG" fails.
        return ruleBuilder.Custom((value, context) =>
        {
            if (suffixes.Any(suffix => value.EndsWith(suffix)))
                return;
            // The failure message names the rejected value and lists every allowed suffix joined
            // by one separator.
            context.AddFailure(StringTable.GetString(-260651911) + value + StringTable.GetString(-260651931) + string.Join(StringTable.GetString(-260696872), suffixes));
        });
    }

    public static IRuleBuilderOptionsConditions<T, string> MustNotEndWithAnyOf<T>(
        this IRuleBuilder<T, string> ruleBuilder,
        List<string> suffixes)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            // Fails if the value ends with any one of the suffixes.
            if (!suffixes.Any(suffix => value.EndsWith(suffix)))
                return;
            context.AddFailure(StringTable.GetString(-260651911) + value + StringTable.GetString(-260651972) + string.Join(StringTable.GetString(-260696872), suffixes));
        });
    }

    public static IRuleBuilderOptionsConditions<T, T2> MustBeInCollection<T, T2>(
        this IRuleBuilder<T, T2> ruleBuilder,
        ICollection<T2> collection)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            if (collection.Contains(value))
                context.AddFailure(string.Format(StringTable.GetString(-260651782), (object) value));
        });
    }

    public static IRuleBuilderOptionsConditions<T, T2> MustNotBeInCollection<T, T2>(
        this IRuleBuilder<T, T2> ruleBuilder,
        ICollection<T2> collection)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            if (!collection.Contains(value))
                context.AddFailure(string.Format(StringTable.GetString(-260651875), (object) value));
        });
    }

    public static IRuleBuilderOptionsConditions<T, T2> MustSatisfy<T, T2>(
        this IRuleBuilder<T, T2> ruleBuilder,
        Func<T2, bool> predicate)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            // The predicate receives the property value, and the failure message includes that
            // value.
            if (!predicate(value))
                context.AddFailure(string.Format(StringTable.GetString(-260651864), (object) value));
        });
    }

    public static IRuleBuilderOptionsConditions<T, IList<TElement>> MustSatisfyForEach<T, TElement>(
        this IRuleBuilder<T, IList<TElement>> ruleBuilder,
        Func<TElement, bool> predicate,
        string propertyName)
    {
        return ruleBuilder.Custom((list, context) =>
        {
            // This query runs lazily: Any() evaluates the predicate up to the first failing
            // element, and the foreach evaluates it again for every element.
            IEnumerable<TElement> failingElements = list.Where(element => !predicate(element));
            if (!failingElements.Any())
                return;
            // Each failing element adds its own failure, so [1, 5, 7] with predicate x < 3 gives
            // two failures, for 5 and 7.
            foreach (TElement element in failingElements)
                context.AddFailure(string.Format(StringTable.GetString(-260662334), (object) propertyName, (object) element));
        });
    }

    public static IRuleBuilderOptions<T, TProperty> DisableRule<T, TProperty>(
        this IRuleBuilderOptions<T, TProperty> ruleBuilder)
    {
        // A condition that is always false, applied to all validators in the chain before this
        // call, stops those validators from ever running.
        return ruleBuilder.When(instance => false, ApplyConditionTo.AllValidators);
    }

    public static IRuleBuilderOptionsConditions<T, string> MustBeGuid<T>(
        this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            // Both checks run, so the value is tested against Guid.Empty even after the empty
            // check; any other non-empty string passes, as the format is not parsed.
            if (string.IsNullOrEmpty(value))
                context.AddFailure(StringTable.GetString(-260651691) + value + StringTable.GetString(-260651705));
            if (value == Guid.Empty.ToString())
                context.AddFailure(StringTable.GetString(-260651691) + value + StringTable.GetString(-260651673));
        });
    }

    public static IRuleBuilderOptionsConditions<T, IList<TElement>> MustBeUnique<T, TElement>(
        this IRuleBuilder<T, IList<TElement>> ruleBuilder)
        where TElement : IComparable
    {
        return ruleBuilder.Custom((list, context) =>
        {
            // A null list passes this rule.
            if (list == null)
                return;
            // Distinct uses default equality. For [1, 2, 2, 3, 3, 3], three distinct values
            // against a count of six trigger the failure.
            if (list.Distinct().Count() != list.Count)
            {
                // Each duplicated value appears once, in first-seen order, so the example above
                // reports 2 and 3.
                List<TElement> duplicates = list
                    .GroupBy(element => element)
                    .Where(group => group.Count() > 1)
                    .Select(group => group.Key)
                    .ToList();
                string duplicateText = string.Join(StringTable.GetString(-260696872), duplicates);
                context.AddFailure(StringTable.GetString(-260651748) + duplicateText);
            }
        });
    }

    public static IRuleBuilderOptionsConditions<T, string> MustBeValidChar<T>(
        this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder.Custom((value, context) =>
        {
            char? invalidChar;
            // A failure is added when CharParser.pcp returns true, and the character it sets
            // through the out parameter goes into the message.
            if (CharParser.pcp(value, out invalidChar))
                context.AddFailure(string.Format(StringTable.GetString(-260651739), (object) value, (object) invalidChar));
        });
    }
}
