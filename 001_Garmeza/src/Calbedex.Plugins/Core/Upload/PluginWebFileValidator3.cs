/*
 * Checks an uploaded file record in order: it must exist, have a file name, and have a defined
 * asset type other than None, and it needs an IFC configuration when the type is IFC.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;


internal sealed class PluginWebFileValidator3 : EntityValidator2<PluginWeb_File>
{
    public PluginWebFileValidator3()
    {
        // Stop halts at the first failing rule, so each record reports at most one message.
        ClassLevelCascadeMode = CascadeMode.Stop;
        // Don't try to validate any values if object is null.
        RuleFor(plugin => plugin).NotNull();

        // Non-empty filename is required.
        RuleFor(plugin => plugin.FileName).NotNull().NotEmpty().WithMessage(plugin => $"{plugin.NativeFileGuid}: {MessageCatalog.Validation_Generic_EmptyFileName.ToPlainText()}");

        // File type must be determined.
        RuleFor(plugin => plugin.FileAssetType).IsInEnum().NotEqual(ViewKind.None).WithMessage(plugin => $"{plugin.NativeFileGuid}: {MessageCatalog.Validation_Generic_FileAssetType_None.ToPlainText()}");

        // Only IFC files need a configuration, and other asset types skip this rule.
        RuleFor(plugin => plugin.IFCConfiguration).NotNull().NotEmpty().When((plugin) => plugin.FileAssetType == ViewKind.IFC).WithMessage(plugin => $"{plugin.NativeFileGuid}: {MessageCatalog.Validation_Generic_EmptyIfcConfig.ToPlainText()}");

    }
}
