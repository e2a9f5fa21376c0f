using FluentValidation;

internal sealed partial class EntityValidator3 : EntityValidator2<ModelSnapshot>
{
    public EntityValidator3()
    {
        this.ClassLevelCascadeMode = CascadeMode.Stop;
        this.When(x => x.Root?.Target != null, AddTargetRules);
        this.When(x => !EnumHelpers.IsEmptyOrNullSequence<BuildingModelSource>(x.Items), AddItemRules);
    }
}
