using FluentValidation;

internal sealed partial class EntityValidator3 : EntityValidator2<ModelSnapshot>
{
    public EntityValidator3()
    {
        this.ClassLevelCascadeMode = CascadeMode.Stop;
        this.When(x => x.Root?.Details != null, AddTargetRules);
        this.When(x => !EnumHelpers.IsEmptyOrNullSequence<BuildingModelSource>(x.Items), AddItemRules);
    }

    // The model file of the snapshot and each of its items are checked as building model sources.
    private void AddTargetRules()
    {
        this.RuleFor(x => x.Root.Details).SetValidator(new EntityValidator());
    }

    private void AddItemRules()
    {
        this.RuleForEach(x => x.Items).SetValidator(new EntityValidator());
    }
}
