/*
 * Declares a validator for QueryOptions that adds no rules of its own.
 */
using FluentValidation;

internal sealed class PlaceholderValidator : EntityValidator2<QueryOptions>
{
}
