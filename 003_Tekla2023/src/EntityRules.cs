using FluentValidation;

internal sealed class EntityRules : BaseValidator<ValidatedEntity>
{
    public EntityRules()
    {
        this.ClassLevelCascadeMode = CascadeMode.Stop;
        this.RuleFor(entity => entity)
            .SetInheritanceValidator(validator => validator.Add<ValidatedEntity>(new EntityValidator()));
    }
}
