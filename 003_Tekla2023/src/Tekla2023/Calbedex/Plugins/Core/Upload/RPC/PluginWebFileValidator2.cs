/*
 * Checks an uploaded plugin file model with FluentValidation before it is used: the model must be
 * non-null, its file name must be non-empty and its asset type must be a defined value other than
 * None. An IFC configuration is required only for IFC files. Each custom message starts with the
 * file's native GUID so the failing file can be identified.
 */
using FluentValidation;
using PluginWebFile = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File;

internal sealed class PluginWebFileValidator2 : BaseValidator<PluginWebFile>
{
    public PluginWebFileValidator2()
    {
        // Stop ends validation at the first failing rule, so a null model is reported without the
        // property rules also running.
        base.ClassLevelCascadeMode = CascadeMode.Stop;
        RuleFor(file => file).NotNull();
        RuleFor(file => file.FileName).NotNull()
            .NotEmpty()
            .WithMessage(file => string.Concat(file.NativeFileGuid, StringTable.GetString(-260688065), MessageFactory.Message085.__nd8b6a5df4b3599cb60a9c1ae()));
        // IsInEnum rejects numeric values cast into the enum that have no named member, and
        // NotEqual also rejects None.
        RuleFor(file => file.FileAssetType).IsInEnum()
            .NotEqual(ResourceKind.None)
            .WithMessage(file => string.Concat(file.NativeFileGuid, StringTable.GetString(-260688065), MessageFactory.Message084.__nd8b6a5df4b3599cb60a9c1ae()));
        // AllValidators makes both NotNull and NotEmpty depend on the IFC condition, so non-IFC
        // files may leave this empty.
        RuleFor(file => file.IFCConfiguration).NotNull()
            .NotEmpty()
            .When(file => file.FileAssetType == ResourceKind.IFC, ApplyConditionTo.AllValidators)
            .WithMessage(file => string.Concat(file.NativeFileGuid, StringTable.GetString(-260688065), MessageFactory.Message087.__nd8b6a5df4b3599cb60a9c1ae()));
    }
}
