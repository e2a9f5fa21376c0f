/*
 * Validates a BuildingModelSource by handing it to EntityValidator through an inheritance
 * validator.
 */
using FluentValidation;

internal sealed class EntityRules : BaseValidator<BuildingModelSource>
{
    public EntityRules()
    {
        this.ClassLevelCascadeMode = CascadeMode.Stop;
        this.RuleFor(entity => entity)
            .SetInheritanceValidator(validator => validator.Add<BuildingModelSource>(new EntityValidator()));
    }
}
