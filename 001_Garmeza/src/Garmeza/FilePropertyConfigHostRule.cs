/*
 * Validates an ExportSession by applying a polymorphic validator to the whole session. The
 * constructor's flag goes into a context object whose callback adds a ValidatorFactory built with
 * that flag, and each failure is labelled with the session's key.
 */
using FluentValidation;

internal sealed class ReviewValidator : EntityValidator2<ExportSession>
{
    public ReviewValidator(bool enableRule)
    {
        RuleValidatorContext context = new RuleValidatorContext { EnableRule = enableRule };
        RuleFor(session => session).SetInheritanceValidator(context.AddRuleValidator)
            .WithName(LabelBuilder.Instance.BuildLabel);
    }

    private sealed class RuleValidatorContext
    {
        public bool EnableRule;

        internal void AddRuleValidator(FluentValidation.Validators.PolymorphicValidator<ExportSession, ExportSession> validator)
        {
            ValidatorFactory ruleValidator = new ValidatorFactory(EnableRule);
            validator.Add<ExportSession>(ruleValidator);
        }
    }

    private sealed class LabelBuilder
    {
        public static System.Func<ExportSession, string> TargetLabelSelector;

        public static readonly LabelBuilder Instance = new LabelBuilder();

        internal string BuildLabel(ExportSession session)
        {
            // The label is a looked-up prefix, then the session's Key, then a looked-up suffix.
            return ResourceStrings.LookupString(-337335636) + session.Key + ResourceStrings.LookupString(-337364304);
        }
    }
}
