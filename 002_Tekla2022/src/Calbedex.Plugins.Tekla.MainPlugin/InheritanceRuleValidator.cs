/*
 * Validates a ProjectItem through FluentValidation's inheritance rule, handing it to
 * AbstractDataValidator when its runtime type matches; Stop halts further rules after the first
 * failure.
 */
using FluentValidation;

/// <summary>
///     Based on: https://docs.fluentvalidation.net/en/latest/inheritance-rules.html
/// </summary>
internal sealed class InheritanceRuleValidator : EntityValidator2<ProjectItem>
{
    public InheritanceRuleValidator()
    {
        ClassLevelCascadeMode = CascadeMode.Stop;

        RuleFor(geojson => geojson).SetInheritanceValidator(v =>
        {
            v.Add(new AbstractDataValidator());
        });
    }
}
