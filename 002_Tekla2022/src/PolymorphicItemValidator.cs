/*
 * Validates a GroupRecord as a whole by passing the entire record to a polymorphic inheritance
 * validator, which runs AbstractDataValidator against it.
 */
using System;
using FluentValidation;
using FluentValidation.Validators;

internal sealed class PolymorphicItemValidator : EntityValidator2<GroupRecord>
{
	public PolymorphicItemValidator()
	{
		// The class-level Stop cascade ends validation after the first rule that fails.
		base.ClassLevelCascadeMode = CascadeMode.Stop;
		IRuleBuilderInitial<GroupRecord, GroupRecord> ruleBuilder = this.RuleFor<GroupRecord>((GroupRecord item) => item);
		Action<PolymorphicValidator<GroupRecord, GroupRecord>> action;
		// The delegate is created once and kept in a static field, so later validator instances
		// reuse it instead of allocating a new one.
		if ((action = PolymorphicItemValidator.ValidatorHandlers.ValidatorAction) == null)
		{
			action = (PolymorphicItemValidator.ValidatorHandlers.ValidatorAction = new Action<PolymorphicValidator<GroupRecord, GroupRecord>>(PolymorphicItemValidator.ValidatorHandlers.Instance.AddDefaultValidator));
		}
		DefaultValidatorExtensions.SetInheritanceValidator<GroupRecord, GroupRecord>(ruleBuilder, action);
	}

	[global::System.Serializable]
	private sealed class ValidatorHandlers
	{
		internal void AddDefaultValidator(PolymorphicValidator<GroupRecord, GroupRecord> validator)
		{
			// Registers AbstractDataValidator for records of type GroupRecord, passing an empty
			// rule-set list.
			validator.Add<GroupRecord>(new AbstractDataValidator(), Array.Empty<string>());
		}

		public static Action<PolymorphicValidator<GroupRecord, GroupRecord>> ValidatorAction;

		public static readonly PolymorphicItemValidator.ValidatorHandlers Instance = new PolymorphicItemValidator.ValidatorHandlers();
	}
}
