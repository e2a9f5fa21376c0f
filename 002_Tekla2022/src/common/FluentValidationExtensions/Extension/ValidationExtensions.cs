/*
 * Adds two FluentValidation custom rules, one for BoxPropertyItem and one for ModelRecord2. Each
 * rule reports problems by calling AddFailure on the validation context rather than returning a
 * value, and a null item or record adds nothing.
 */
using FluentValidation;

internal static class ValidationExtensions
{
    public static IRuleBuilderOptionsConditions<T, BoxPropertyItem>
        AddFieldValidation<T>(this IRuleBuilder<T, BoxPropertyItem> ruleBuilder)
    {
        return ruleBuilder.Custom((item, context) => ValidateValueField(item, context));
    }

    public static IRuleBuilderOptionsConditions<T, ModelRecord2>
        AddNamedFieldValidation<T>(this IRuleBuilder<T, ModelRecord2> ruleBuilder)
    {
        return ruleBuilder.Custom((record, context) => ValidateNamedField(record, context));
    }

    private static void ValidateValueField<T>(BoxPropertyItem item, ValidationContext<T> context)
    {
        if (item == null)
            return;
        // Each populated field adds its own failure built around the display text, so an item
        // holding both text and a date yields two messages.
        if (!string.IsNullOrEmpty(item.GetTextValue()))
            context.AddFailure(StringPool.GetString(744382425) + item.GetDisplayText() +
                               StringPool.GetString(744382409));
        // Dropdown sub-fields are read only when a dropdown exists. Value, SelectedKey and
        // SelectedEntry each add a separate failure when set.
        if (item.GetDropdown() != null)
        {
            if (!string.IsNullOrEmpty(item.GetDropdown().Value))
                context.AddFailure(StringPool.GetString(744382425) + item.GetDisplayText() +
                                   StringPool.GetString(744381496));
            if (!string.IsNullOrEmpty(item.GetDropdown().SelectedKey))
                context.AddFailure(StringPool.GetString(744382425) + item.GetDisplayText() +
                                   StringPool.GetString(744381599));
            if (item.GetDropdown().SelectedEntry != null)
                context.AddFailure(StringPool.GetString(744382425) + item.GetDisplayText() +
                                   StringPool.GetString(744381642));
        }

        if (item.GetDateValue().HasValue)
            context.AddFailure(StringPool.GetString(744382425) + item.GetDisplayText() +
                               StringPool.GetString(744381751));
    }

    private static void ValidateNamedField<T>(ModelRecord2 record, ValidationContext<T> context)
    {
        if (record == null)
            return;
        if (string.IsNullOrEmpty(record.Name))
            context.AddFailure(StringPool.GetString(744381793));
        if (string.IsNullOrEmpty(record.GetTitle()))
            context.AddFailure(record.Name + StringPool.GetString(744381915));
        // The three id checks below run only for a non-empty title that differs from one pooled
        // string. Otherwise only the name and title checks apply.
        if (string.IsNullOrEmpty(record.GetTitle()) || record.GetTitle() == StringPool.GetString(744384145))
            return;
        // A missing id and an id of zero are treated alike, so each of the three ids can add one
        // failure prefixed by the record's name.
        if (!record.TargetId.HasValue || (long) record.TargetId.Value == 0L)
            context.AddFailure(record.Name + StringPool.GetString(744380941));
        if (!record.GetSelectedProjectId().HasValue || (long) record.GetSelectedProjectId().Value == 0L)
            context.AddFailure(record.Name + StringPool.GetString(744381079));
        if (!record.GetSourceId().HasValue || (long) record.GetSourceId().Value == 0L)
            context.AddFailure(record.Name + StringPool.GetString(744381153));
    }
}
