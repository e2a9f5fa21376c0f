/*
 * FluentValidation validator for Layer that stops at the first failing rule and runs
 * PluginDataValidator against the whole Layer instance.
 */
using FluentValidation;
using FluentValidation.Validators;

internal sealed class ItemValidator : EntityValidator2<Layer>
{
	public ItemValidator()
	{
		base.ClassLevelCascadeMode = CascadeMode.Stop;
		base.RuleFor((Layer p) => p).SetInheritanceValidator(delegate(PolymorphicValidator<Layer, Layer> x)
		{
			x.Add<Layer>(new PluginDataValidator());
		});
	}
}
