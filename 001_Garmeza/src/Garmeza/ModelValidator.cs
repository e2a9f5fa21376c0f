/*
 * Registers a CommentFilters validator for ModelNode2 items on a polymorphic BoxDataHolder
 * validator, with no rule sets.
 */
using System;
using FluentValidation.Validators;

internal sealed class ModelValidator : EntityValidator2<BoxDataHolder>
{
    internal static void ConfigureRules(PolymorphicValidator<BoxDataHolder, ModelNode2> validator)
    {
        validator.Add<ModelNode2>(new CommentFilters(), Array.Empty<string>());
    }
}
