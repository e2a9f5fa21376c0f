using System;
using FluentValidation;
using Tekla.Structures.Model;

internal sealed class ModelObjectValidator : AbstractValidator<Tekla.Structures.Model.ModelObject>
{
    private static System.Collections.Generic.HashSet<System.Type>
        PluginWeb_ValidClasses = new System.Collections.Generic.HashSet<System.Type>
        {
            typeof(PourObject),
            typeof(Part),
            typeof(BoltGroup),
            typeof(Reinforcement),
            typeof(Assembly),
            typeof(BaseComponent),
            typeof(BaseWeld)
        };

    public ModelObjectValidator()
    {
        var parameterExpression = System.Linq.Expressions.Expression.Parameter(
            typeof(Tekla.Structures.Model.ModelObject), ResourceStrings.LookupString(-337334290));
        DefaultValidatorOptions
            .WithMessage(
                DefaultValidatorOptions
                    .OverridePropertyName(
                        DefaultValidatorOptions
                            .WithSeverity(
                                DefaultValidatorOptions
                                    .WithErrorCode(
                                        DefaultValidatorExtensions
                                            .Must<Tekla.Structures.Model.ModelObject, Tekla.Structures.Model.
                                                ModelObject>(
                                                (IRuleBuilder<Tekla.Structures.Model.ModelObject,
                                                    Tekla.Structures.Model.ModelObject>)base
                                                    .RuleFor(
                                                        System.Linq.Expressions.Expression
                                                            .Lambda<
                                                                System
                                                                    .Func<
                                                                        Tekla
                                                                            .Structures.Model.ModelObject,
                                                                        Tekla.Structures.Model.ModelObject>>(
                                                                (System.Linq.Expressions.Expression)
                                                                parameterExpression,
                                                                (System.Linq.Expressions.ParameterExpression[])
                                                                new System.Linq.Expressions.
                                                                    ParameterExpression[]
                                                                    {
                                                                        parameterExpression
                                                                    })),
                                                new System.
                                                        Func<Tekla.Structures.Model.ModelObject,
                                                            bool>(PluginWeb_HasValidType)),
                                        ResourceStrings.LookupString(-337324192)),
                                Severity.Warning),
                        ResourceStrings
                            .LookupString(
                                -337365630)),
                (Func<Tekla.Structures.Model.ModelObject, string>)delegate(Tekla.Structures.Model.ModelObject p)
                {
                    var name = p.GetType().Name;
                    return name + ResourceStrings.LookupString(-337324235);
                });
        var parameterExpression2 = System.Linq.Expressions.Expression.Parameter(
            typeof(Tekla.Structures.Model.ModelObject), ResourceStrings.LookupString(-337334290));
        DefaultValidatorOptions
            .WithMessage<Tekla.Structures.Model.ModelObject, Tekla.Structures.Model.ModelObject>(
                DefaultValidatorOptions
                    .WithErrorCode<Tekla.Structures.Model.ModelObject, Tekla.Structures.Model.ModelObject>(
                        DefaultValidatorOptions
                            .OverridePropertyName<Tekla.Structures.Model.ModelObject, Tekla.Structures.Model.
                                ModelObject>(
                                DefaultValidatorOptions
                                    .WithSeverity<Tekla.Structures.Model.ModelObject, Tekla.Structures.Model.
                                        ModelObject>(
                                        DefaultValidatorExtensions
                                            .Must<Tekla.Structures.Model.ModelObject, Tekla.Structures.Model.
                                                ModelObject>(
                                                (IRuleBuilder<Tekla.Structures.Model.ModelObject,
                                                    Tekla.Structures.Model.ModelObject>)base
                                                    .RuleFor(
                                                        System.Linq.Expressions.Expression
                                                            .Lambda<
                                                                System
                                                                    .Func<
                                                                        Tekla
                                                                            .Structures.Model.ModelObject,
                                                                        Tekla.Structures.Model.ModelObject>>(
                                                                (System.Linq.Expressions.Expression)
                                                                parameterExpression2,
                                                                (System.Linq.Expressions.ParameterExpression[])
                                                                new System.Linq.Expressions.
                                                                    ParameterExpression[]
                                                                    {
                                                                        parameterExpression2
                                                                    })),
                                                new System.
                                                        Func<Tekla.Structures.Model.ModelObject,
                                                            bool>(
                                                        PluginWeb_HasValidGuid)),
                                        Severity.Warning), ResourceStrings
                                    .LookupString(
                                        -337324206)), ResourceStrings
                            .LookupString(
                                -337324219)),
                (System.Func<Tekla.Structures.Model.ModelObject, string>)delegate
                {
                    return ResourceStrings
                        .LookupString(
                            -337324288);
                });
    }

    private static bool PluginWeb_HasValidType(Tekla.Structures.Model.ModelObject p)
    {
        return System.Linq.Enumerable
            .Any(PluginWeb_ValidClasses,
                (System.Type type) => type.IsAssignableFrom(p.GetType()));
    }

    private static bool PluginWeb_HasValidGuid(Tekla.Structures.Model.ModelObject p)
    {
        var empty = string.Empty;
        p.GetReportProperty(ResourceStrings.LookupString(-337324275), ref empty);
        return !string.IsNullOrEmpty(empty) && Guid.TryParse(empty, out _);
    }
}
