using FluentValidation;

internal static class ValidatorExtensions
{
    public static IRuleBuilderOptionsConditions<T, BuildProperty> WithCustomFileValidation<T>(this IRuleBuilder<T, BuildProperty> ruleBuilder)
    {
        return ruleBuilder.Custom((qualabexQueryOption, validationContext) =>
        {

            if (qualabexQueryOption == null)
                return;

            if (!string.IsNullOrEmpty(qualabexQueryOption.GetText()))
                validationContext.AddFailure("QualabexQueryOption '" + qualabexQueryOption.GetLabel() + "': Value cannot be set");

            if (qualabexQueryOption.GetDropdown() != null)
            {

                if (!string.IsNullOrEmpty(qualabexQueryOption.GetDropdown().Value))
                    validationContext.AddFailure("QualabexQueryOption '" + qualabexQueryOption.GetLabel() + "': QueryField.Value cannot be set");

                if (!string.IsNullOrEmpty(qualabexQueryOption.GetDropdown().SelectedKey))
                    validationContext.AddFailure("QualabexQueryOption '" + qualabexQueryOption.GetLabel() + "': QueryField.SelectedKey cannot be set");

                if (qualabexQueryOption.GetDropdown().SelectedEntry != null)
                    validationContext.AddFailure("QualabexQueryOption '" + qualabexQueryOption.GetLabel() + "': QueryField.SelectedEntry cannot be set");
            }

            if (qualabexQueryOption.GetDateValue().HasValue)
                validationContext.AddFailure("QualabexQueryOption '" + qualabexQueryOption.GetLabel() + "': DWFFileID cannot be set");

        });
    }

    public static IRuleBuilderOptionsConditions<T, PropertyDraft> WithCustomBoxValidation<T>(this IRuleBuilder<T, PropertyDraft> ruleBuilder)
    {
        return ruleBuilder.Custom((customQueryOption, validationContext) =>
        {

            if (customQueryOption == null)
                return;

            if (string.IsNullOrEmpty(customQueryOption.Name))
                validationContext.AddFailure("CustomQueryOption.Key cannot be null or empty");

            if (string.IsNullOrEmpty(customQueryOption.GetNote()))
                validationContext.AddFailure(customQueryOption.Name + ": CustomQueryOption.Type cannot be null or empty");

            if (!string.IsNullOrEmpty(customQueryOption.GetNote()) && customQueryOption.GetNote() != "Custom")
            {

                if (!customQueryOption.Deadline.HasValue || (long)customQueryOption.Deadline.Value == 0)
                    validationContext.AddFailure(customQueryOption.Name + ": CustomQueryOption.Min cannot be zero or null");

                if (!customQueryOption.GetVersion().HasValue || (long)customQueryOption.GetVersion().Value == 0)
                    validationContext.AddFailure(customQueryOption.Name + ": CustomQueryOption.Max cannot be zero or null");

                if (!customQueryOption.GetEndDate().HasValue || (long)customQueryOption.GetEndDate().Value == 0)
                    validationContext.AddFailure(customQueryOption.Name + ": CustomQueryOption.Step cannot be zero or null");

            }

        });

    }

}
