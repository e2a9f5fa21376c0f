/*
 * Gathers, in a nested singleton, the callbacks a settings validator can wire up. They register
 * AbstractDataValidator as a polymorphic child rule, produce the invalid-value message, test text
 * for control characters, test whether a description is present and build a message from name and
 * description. The static delegate fields match those method signatures.
 */
using System;
using FluentValidation.Validators;

internal sealed class UbValidator : EntityValidator2<PluginSettings4>
{
    [Serializable]
    private sealed class ValidationHandlers
    {
        public static Action<PolymorphicValidator<PluginSettings4, PluginSettings4>> ConfigureValidator;
        public static Func<PluginSettings4, string> DefaultMessage;
        public static Func<PluginSettings4, string> AltMessage;
        public static Func<string, bool> IsNonEmpty;
        public static Func<PluginSettings4, bool> HasSyt;
        public static Func<PluginSettings4, string> NameFromSyt;
        public static readonly UbValidator.ValidationHandlers Instance = new UbValidator.ValidationHandlers();

        internal void AddValidator(PolymorphicValidator<PluginSettings4, PluginSettings4> option)
        {
            // The empty rule-set array adds the child validator without tying it to any named rule
            // set.
            option.Add<PluginSettings4>(new AbstractDataValidator(), Array.Empty<string>());
        }

        internal string GetMessage(PluginSettings4 settings)
        {
            return CommandFactory.InvalidValue.GetText();
        }

        internal string GetAltMessage(PluginSettings4 settings)
        {
            return CommandFactory.InvalidValue.GetText();
        }

        internal bool IsNonEmpty2(string value)
        {
            // Emptiness itself is not tested; true means TextHelper found no control character in
            // the text.
            return !TextHelper.HasControlChar(value);
        }

        internal bool HasSyt2(PluginSettings4 settings)
        {
            return settings.Description != null;
        }

        internal string GetNameFromSyt(PluginSettings4 settings)
        {
            return CommandFactory.NamedEntry(settings.Name, settings.Description).GetText();
        }
    }
}
