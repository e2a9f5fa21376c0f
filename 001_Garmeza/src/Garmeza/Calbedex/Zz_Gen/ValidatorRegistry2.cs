/*
 * Validates a ProjectSection through a nested holder of static delegate fields and rule methods.
 * Its polymorphic setup adds PluginDataValidator for sections. It also provides the same failure
 * text for title and description, a name check that rejects control characters, a target check on
 * Label and a message built from name and label.
 */
using System;
using FluentValidation;
using FluentValidation.Validators;

internal sealed class ValidatorRegistry2 : EntityValidator2<ProjectSection> {
    [Serializable]
    private sealed class ValidationRules {
        public static Action<PolymorphicValidator<ProjectSection, ProjectSection>> ValidatorConfigurator;
        public static Func<ProjectSection, string> NameSelector;
        public static Func<ProjectSection, string> TitleSelector;
        public static Func<string, bool> IsNotEmptyText;
        public static Func<ProjectSection, bool> HasTargetFilter;
        public static Func<ProjectSection, string> DescriptionSelector;
        public static readonly ValidationRules Instance = new ValidationRules();

        /// <summary>
        /// PluginDataValidator is added with no rule sets.
        /// </summary>
        internal void ConfigureRules(PolymorphicValidator<ProjectSection, ProjectSection> validator) {
            validator.Add<ProjectSection>(new PluginDataValidator(), Array.Empty<string>());
        }
        internal string GetErrorTitle(ProjectSection section) {
            return MessageCatalog.ValidationFailedText.ToDisplayText();
        }
        internal string GetErrorDescription(ProjectSection section) {
            return MessageCatalog.ValidationFailedText.ToDisplayText();
        }
        internal bool IsValidName(string name) {
            return !FileNameHelper.ContainsControlChar(name);
        }
        internal bool HasTarget(ProjectSection section) {
            // Any non-null Label counts as a target, even an empty one.
            return section.Label != null;
        }
        internal string BuildMessage(ProjectSection section) {
            return MessageCatalog.FromKeyAndValue(section.Name, section.Label).ToDisplayText();
        }
    }
}
