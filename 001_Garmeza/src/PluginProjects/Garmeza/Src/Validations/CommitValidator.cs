using FluentValidation;
using System.Collections.Generic;

internal sealed class RequiredNamesValidator : EntityValidator2<SettingsProvider> {
    private readonly List<string> names;

    /// <summary> When names are required, the settings must carry their key (the name the export is filed under). </summary>
    public RequiredNamesValidator(bool isRequired) {
        names = new List<string>();
        if (isRequired) {
            RuleFor(settings => settings.Key).NotEmpty();
        }
    }
}
