using FluentValidation;

// The record rule that ItemNameValidator (apl.cs) adds for a file record: a required record must have its title
// (the name it is uploaded under).
internal sealed class RecordTitleValidator : EntityValidator2<WebFileRecord>
{
    public RecordTitleValidator(bool isRequired)
    {
        RuleFor(record => record.Title).NotEmpty().When(record => isRequired)
            .WithMessage(record => record.GetNativeGuid() + ResourceStrings.LookupString(-337367599) + MessageCatalog.ValidationFailedText.ToDisplayText());
    }
}
