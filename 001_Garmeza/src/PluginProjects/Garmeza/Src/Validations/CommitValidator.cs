using FluentValidation;
using System.Collections.Generic;

internal sealed class RequiredNamesValidator : EntityValidator2<SettingsProvider> {
    private readonly List<string> names;
}
