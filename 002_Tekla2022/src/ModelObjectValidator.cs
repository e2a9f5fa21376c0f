/*
 * Checks Tekla model objects against two warning-level rules. The first rule requires the object's
 * runtime type to be one of a fixed set of model types, or a subtype of one. The second rule
 * requires a report property read from the object to hold a parseable GUID.
 */
using System;
using System.Linq;
using Tekla.Structures.Model;
using System.Collections.Generic;
using FluentValidation;

internal sealed class ModelObjectValidator : ValidatorBase<ModelObject>
{
    public ModelObjectValidator()
    {
        // The message puts the object's runtime type name first, followed by a pooled suffix.
        RuleFor((ModelObject x) => x).Must(ModelObjectValidator.IsSupportedType).OverridePropertyName(StringPool.GetString(744423072)).WithErrorCode(StringPool.GetString(744365122)).WithSeverity(Severity.Warning).WithMessage((ModelObject x) => x.GetType().Name + StringPool.GetString(744365079));
        RuleFor((ModelObject x) => x).Must(delegate(ModelObject x)
        {
            string value = string.Empty;
            x.GetReportProperty(StringPool.GetString(744365103), ref value);
            Guid guid;
            // An empty value fails the rule before Guid.TryParse is called.
            return !string.IsNullOrEmpty(value) && Guid.TryParse(value, out guid);
        }).OverridePropertyName(StringPool.GetString(744365168)).WithErrorCode(StringPool.GetString(744365159)).WithSeverity(Severity.Warning).WithMessage((ModelObject x) => StringPool.GetString(744365090));
    }
    private static HashSet<Type> SupportedTypes = new HashSet<Type>
    {
        typeof(PourObject),
        typeof(Part),
        typeof(BoltGroup),
        typeof(Reinforcement),
        typeof(Assembly),
        typeof(BaseComponent),
        typeof(BaseWeld)
    };
    private static bool IsSupportedType(ModelObject modelObject)
    {
        // IsAssignableFrom also accepts subclasses, so a derived part type passes through the Part
        // entry.
        return ModelObjectValidator.SupportedTypes.Any(delegate(Type x)
        {
            return x.IsAssignableFrom(modelObject.GetType());
        });
    }
}
