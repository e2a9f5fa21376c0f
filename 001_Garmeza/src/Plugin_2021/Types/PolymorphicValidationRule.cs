/*
 * Validates a SettingsProvider with FluentValidation's inheritance validator, which adds a
 * RequiredNamesValidator for the SettingsProvider type and passes on the constructor's isRequired
 * flag. The property name used in messages is built from the settings' Key between two resource
 * strings. The message delegate is created on first use and cached in a static field.
 */
using System;
using FluentValidation;

internal sealed class PolymorphicValidationRule : EntityValidator2<SettingsProvider>
{
    public PolymorphicValidationRule (bool isRequired)
    {
        // Holds the flag so that the callback passed to SetInheritanceValidator can hand it to
        // each RequiredNamesValidator it creates.
        ValidatorInitializer initializer = new ValidatorInitializer { isRequired = isRequired };
        // The ?? assignment creates the message delegate only once and reuses the cached one for
        // later instances.
        RuleFor(settings => settings).SetInheritanceValidator(initializer.RegisterValidator)
            .WithName(MessageProvider.cachedMessageSelector ?? (MessageProvider.cachedMessageSelector = MessageProvider.Instance.BuildMessage));
    }

    private sealed class ValidatorInitializer
    {
        public bool isRequired;

        internal void RegisterValidator (FluentValidation.Validators.PolymorphicValidator<SettingsProvider, SettingsProvider> validator)
        {
            validator.Add<SettingsProvider>(new RequiredNamesValidator(isRequired));
        }
    }

    [Serializable]
    private sealed class MessageProvider
    {
        public static Func<SettingsProvider, string> cachedMessageSelector;

        public static readonly MessageProvider Instance = new MessageProvider();

        internal string BuildMessage (SettingsProvider settings)
        {
            return ResourceStrings.LookupString(-337335636) + settings.Key + ResourceStrings.LookupString(-337364304);
        }
    }
}
