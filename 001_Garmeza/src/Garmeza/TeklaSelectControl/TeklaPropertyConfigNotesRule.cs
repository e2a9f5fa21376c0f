/// <summary>
/// Validates a ReportSection; its nested configurator, when called, adds a PluginDataValidator to a
/// polymorphic validator over ReportSection, so the section's checks are delegated to that
/// validator.
/// </summary>
internal sealed class FileValidator : EntityValidator2<ReportSection> {
    private sealed class ValidatorConfigurator {
        public static System.Action<FluentValidation.Validators.PolymorphicValidator<ReportSection, ReportSection>> ConfigureAction;

        public static readonly ValidatorConfigurator Instance = new ValidatorConfigurator();

        internal void AddFileValidator(FluentValidation.Validators.PolymorphicValidator<ReportSection, ReportSection> validator) {
            validator.Add<ReportSection>(new PluginDataValidator());
        }
    }
}
