/*
 * Extension methods for FluentValidation validators and rule builders, in two groups. The first
 * group runs a validator over lists or single items and then reports the results, filters out
 * failing items, or throws. The second group adds custom rules, each of which calls AddFailure
 * with a message built from ResourceStrings lookups. Only failures with Severity.Error cause
 * SplitValid and ExcludeFailingItems to drop an item, so warning-level failures let the item
 * through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;

internal static class ValidationExtensions
{
    public static List<ValidationResult> ValidateAndReport<T>(this AbstractValidator<T> validator, List<T> items)
    {
        // Results are handed to the reporter before they are returned, so the caller gets back the
        // same list that was shown.
        List<ValidationResult> list = validator.ValidateEach(items);
        ValidationReporter.ReportResult(list, MessageBoxOptions.PrimaryBox);
        return list;
    }

    public static List<ValidationResult> ValidateEach<T>(this AbstractValidator<T> validator, List<T> items)
    {
        List<ValidationResult> list = new List<ValidationResult>();
        // A null input list yields an empty result list rather than an exception, and HasFailures
        // treats that empty list as having no failures.
        if (items == null)
        {
            return list;
        }
        foreach (T item in items)
        {
            list.Add(validator.Validate(item));
        }
        return list;
    }

    /// <summary>
    /// The item is wrapped in a one-element list so it goes through ValidateEach, and
    /// SingleOrDefault then unwraps the single result.
    /// </summary>
    public static ValidationResult ValidateSingle<T>(this AbstractValidator<T> validator, T item) => (from result in validator.ValidateEach(new List<T> { item })
                                                                                                      select result).SingleOrDefault();

    /// <summary>
    /// An empty list returns false, because Any finds no invalid result.
    /// </summary>
    public static bool HasFailures(this List<ValidationResult> results) => results.Any((ValidationResult result) => !result.IsValid);

    public static List<T> SplitValid<T>(this AbstractValidator<T> validator, List<T> items, out List<Tuple<ValidationFailure, T>> invalidItems)
    {
        List<T> list = new List<T>();
        invalidItems = new List<Tuple<ValidationFailure, T>>();
        if (items == null)
        {
            return list;
        }
        foreach (T item in items)
        {
            // Failures of Warning or Info severity are filtered out here, so an item with only
            // those failures counts as valid.
            List<ValidationFailure> errors = (from failure in validator.Validate(item).Errors
                                              where failure.Severity == Severity.Error
                                              select failure).ToList();
            if (errors.Any())
            {
                Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337323755), item), null);
                // Only the first error-severity failure is kept with the item, even when the
                // validator reported several.
                Tuple<ValidationFailure, T> invalidItem = new Tuple<ValidationFailure, T>(errors[0], item);
                invalidItems.Add(invalidItem);
            }
            else
            {
                list.Add(item);
            }
        }
        return list;
    }

    public static List<T> ExcludeFailingItems<T>(this AbstractValidator<T> validator, List<T> items)
    {
        List<T> list = new List<T>();
        if (items == null)
        {
            return list;
        }
        string text = string.Empty;
        foreach (T item in items)
        {
            List<ValidationFailure> errors = (from failure in validator.Validate(item).Errors
                                              where failure.Severity == Severity.Error
                                              select failure).ToList();
            if (errors.Any())
            {
                Logger.LogWarning(string.Format(ResourceStrings.LookupString(-337323755), item), null);
                // Every error-severity failure is logged on its own line, after the general
                // warning for the item.
                foreach (ValidationFailure failure in errors)
                {
                    string message = string.Format(ResourceStrings.LookupString(-337323699), item, failure.ErrorMessage);
                    Logger.LogWarning(message, null);
                    text = text + message + ResourceStrings.LookupString(-337367624);
                }
            }
            else
            {
                list.Add(item);
            }
        }
        return list;
    }

    public static void ValidateOrThrow<T>(this IValidator<T> validator, T item)
    {
        ValidationResult validationResult = validator.Validate(item);
        if (!validationResult.IsValid)
        {
            // The ValidationException is built only to get its message, then wrapped as the inner
            // exception of an ArgumentException, so callers catch ArgumentException.
            ValidationException ex = new ValidationException(validationResult.Errors);
            throw new ArgumentException(ex.Message, ex);
        }
    }

    /// <summary>
    /// The comparison is strict: with maxCount 5, a list of 4 passes and a list of 5 fails.
    /// </summary>
    public static IRuleBuilderOptions<T, IList<TElement>> MaxCount<T, TElement>(this IRuleBuilder<T, IList<TElement>> ruleBuilder, int maxCount) => ruleBuilder.Must((IList<TElement> list) => list.Count < maxCount).WithMessage(MessageCatalog.TooManyItems.ToDisplayText());

    public static IRuleBuilderOptionsConditions<T, string> RequireSuffixFrom<T>(this IRuleBuilder<T, string> ruleBuilder, List<string> suffixes) => ruleBuilder.Custom(delegate (string value, ValidationContext<T> context)
    {
        // A null value never matches a suffix, so null always fails this rule, and so does any
        // value when the suffix list is empty.
        if (!suffixes.Any((string suffix) => value != null && value.EndsWith(suffix)))
        {
            context.AddFailure(ResourceStrings.LookupString(-337322345) + value + ResourceStrings.LookupString(-337322357) + string.Join(ResourceStrings.LookupString(-337375690), suffixes));
        }
    });

    public static IRuleBuilderOptionsConditions<T, string> ForbidSuffixes<T>(this IRuleBuilder<T, string> ruleBuilder, List<string> suffixes) => ruleBuilder.Custom(delegate (string value, ValidationContext<T> context)
    {
        // A null value or an empty suffix list never triggers this rule.
        if (suffixes.Any((string suffix) => value != null && value.EndsWith(suffix)))
        {
            context.AddFailure(ResourceStrings.LookupString(-337322345) + value + ResourceStrings.LookupString(-337322286) + string.Join(ResourceStrings.LookupString(-337375690), suffixes));
        }
    });

    public static IRuleBuilderOptionsConditions<T, T2> MustBeIn<T, T2>(this IRuleBuilder<T, T2> ruleBuilder, ICollection<T2> allowedItems) => ruleBuilder.Custom(delegate (T2 value, ValidationContext<T> context)
    {
        // Membership uses the collection's own Contains, so a HashSet built with a custom comparer
        // decides equality by that comparer.
        if (!allowedItems.Contains(value))
        {
            context.AddFailure(string.Format(ResourceStrings.LookupString(-337322476), value));
        }
    });

    public static IRuleBuilderOptionsConditions<T, T2> MustNotBeIn<T, T2>(this IRuleBuilder<T, T2> ruleBuilder, ICollection<T2> forbiddenItems) => ruleBuilder.Custom(delegate (T2 value, ValidationContext<T> context)
    {
        if (forbiddenItems.Contains(value))
        {
            context.AddFailure(string.Format(ResourceStrings.LookupString(-337322381), value));
        }
    });

    public static IRuleBuilderOptionsConditions<T, T2> MustSatisfy<T, T2>(this IRuleBuilder<T, T2> ruleBuilder, Func<T2, bool> predicate) => ruleBuilder.Custom(delegate (T2 value, ValidationContext<T> context)
    {
        if (!predicate(value))
        {
            context.AddFailure(string.Format(ResourceStrings.LookupString(-337322426), value));
        }
    });

    public static IRuleBuilderOptionsConditions<T, IList<TElement>> MustSatisfyWithMessage<T, TElement>(this IRuleBuilder<T, IList<TElement>> ruleBuilder, Func<TElement, bool> predicate, string failureMessage) => ruleBuilder.Custom(delegate (IList<TElement> items, ValidationContext<T> context)
    {
        // The Where query is deferred, so Any and the foreach each run the predicate again; the
        // predicate should therefore have no side effects. One failure is added for each failing
        // element.
        IEnumerable<TElement> failingItems = items.Where((TElement item) => !predicate(item));
        if (failingItems.Any())
        {
            foreach (TElement item in failingItems)
            {
                context.AddFailure(string.Format(ResourceStrings.LookupString(-337346260), failureMessage, item));
            }
        }
    });

    /// <summary>
    /// The condition always returns false, and with ApplyConditionTo.AllValidators this turns off
    /// every validator defined earlier in the rule chain.
    /// </summary>
    public static IRuleBuilderOptions<T, TProperty> WhenNever<T, TProperty>(this IRuleBuilderOptions<T, TProperty> ruleBuilder) => ruleBuilder.When((T instance) => false, ApplyConditionTo.AllValidators);

    public static IRuleBuilderOptionsConditions<T, string> MustBeGuid<T>(this IRuleBuilder<T, string> ruleBuilder) => ruleBuilder.Custom(delegate (string value, ValidationContext<T> context)
    {
        // Null or empty input adds one failure; it cannot also match the Guid.Empty string below.
        // The value is never parsed, so any other non-empty text passes.
        if (string.IsNullOrEmpty(value))
        {
            context.AddFailure(ResourceStrings.LookupString(-337322053) + value + ResourceStrings.LookupString(-337322071));
        }
        if (value == Guid.Empty.ToString())
        {
            context.AddFailure(ResourceStrings.LookupString(-337322053) + value + ResourceStrings.LookupString(-337322103));
        }
    });

    public static IRuleBuilderOptionsConditions<T, IList<TElement>> MustBeUnique<T, TElement>(this IRuleBuilder<T, IList<TElement>> ruleBuilder) where TElement : IComparable => ruleBuilder.Custom(delegate (IList<TElement> items, ValidationContext<T> context)
    {
        // Distinct uses default equality, not IComparable. For [a, b, a, c, c], Distinct gives 3
        // items against a count of 5, and the failure lists a and c once each. A null list passes.
        if (items != null && items.Distinct().Count() != items.Count)
        {
            List<TElement> duplicates = (from grouping in items.GroupBy((TElement item) => item)
                                         where grouping.Count() > 1
                                         select grouping.Key).ToList();
            string text = string.Join(ResourceStrings.LookupString(-337375690), duplicates);
            context.AddFailure(ResourceStrings.LookupString(-337321998) + text);
        }
    });

    public static IRuleBuilderOptionsConditions<T, string> MustBeParsableChar<T>(this IRuleBuilder<T, string> ruleBuilder) => ruleBuilder.Custom(delegate (string value, ValidationContext<T> context)
    {
        // A failure is added only when the helper reports a control character; the message
        // includes both the value and the character found.
        if (FileNameHelper.TryFindControlChar(value, out char? controlChar))
        {
            context.AddFailure(string.Format(ResourceStrings.LookupString(-337322037), value, controlChar));
        }
    });
}
