using FluentValidation;

/// <summary>
/// Extension methods for Upload validator
/// </summary>
internal static class ValidationExtensions
{
    /// <summary>
    /// Adds a check that the option values of the model are empty.
    /// </summary>
    /// <typeparam name="T">The type of the object being validated.</typeparam>
    /// <param name="ruleBuilder">The rule builder on which the validator should be defined.</param>
    /// <returns>An object allowing the user to define further validator configuration.</returns>
    public static IRuleBuilderOptionsConditions<T, PririLorPropertyModel> ForbidOptionValues<T>(this IRuleBuilder<T, PririLorPropertyModel> ruleBuilder)
    {
        return ruleBuilder.Custom((m, context) =>
        {
            if (m == null)
                return;

            if (!string.IsNullOrEmpty(m.GetNativeFileGuid()))
                context.AddFailure(@"Property: " + m.GetObjectName() + @" must be empty!");

            if (m.GetIFCConfiguration() != null)
            {
                if (!string.IsNullOrEmpty(m.GetIFCConfiguration().Value))
                    context.AddFailure(@"Property: " + m.GetObjectName() + @" must be empty!");

                if (!string.IsNullOrEmpty(m.GetIFCConfiguration().SelectedKey))
                    context.AddFailure(@"Property: " + m.GetObjectName() + @" must be empty!");

                if (m.GetIFCConfiguration().SelectedEntry != null)
                    context.AddFailure(@"Property: " + m.GetObjectName() + @" must be empty!");
            }

            if (m.GetNativeFileType().HasValue)
                context.AddFailure(@"Property: " + m.GetObjectName() + @" must be empty!");
        });
    }

    /// <summary>
    /// Adds a check that the item has a name, a filename and, when a file is set, its file type, phase and status.
    /// </summary>
    /// <typeparam name="T">The type of the object being validated.</typeparam>
    /// <param name="ruleBuilder">The rule builder on which the validator should be defined.</param>
    /// <returns>An object allowing the user to define further validator configuration.</returns>
    public static IRuleBuilderOptionsConditions<T, BoxItem> RequireValidItem<T>(this IRuleBuilder<T, BoxItem> ruleBuilder)
    {
        return ruleBuilder.Custom((m, context) =>
        {
            if (m == null)
                return;
            if (string.IsNullOrEmpty(m.Name))
                context.AddFailure(@"Some file name is missing!");
            if (string.IsNullOrEmpty(m.GetFileName()))
                context.AddFailure(m.Name + " must have a filename!");

            if (!string.IsNullOrEmpty(m.GetFileName()) && m.GetFileName() != @"NoFileId")
            {
                if (!m.DiscplineGuid.HasValue || (long)m.DiscplineGuid.Value == 0L)
                    context.AddFailure(m.Name + " must have a filetype!");
                if (!m.GetPhaseGuid().HasValue || (long)m.GetPhaseGuid().Value == 0L)
                    context.AddFailure(m.Name + " must have a phase/revit!");
                if (!m.GetSystemIdGuid().HasValue || (long)m.GetSystemIdGuid().Value == 0L)
                    context.AddFailure(m.Name + " must have a status!");
            }
        });
    }
}
