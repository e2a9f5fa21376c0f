using FluentValidation;

/// <summary>
/// The rule that a license (ExportJob) must pass before it is used (HandleCache.SetValidateMessageForLicense): it has a
/// name, and its features give the right to upload.
/// </summary>
internal sealed class ExportJobValidator : EntityValidator2<ExportJob>
{
    public ExportJobValidator()
    {
        RuleFor(job => job.Name).NotEmpty();
        RuleFor(job => job.Outputs)
            .Must(outputs => outputs != null && outputs.Contains(PluginFeature.Upload))
            .WithMessage(job => job.Name + ResourceStrings.LookupString(-337367599) + MessageCatalog.NoWritePermission.ToPlainText());
    }
}
