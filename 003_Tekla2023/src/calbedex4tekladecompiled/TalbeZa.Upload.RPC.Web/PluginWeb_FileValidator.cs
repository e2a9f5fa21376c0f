/*
 * Rejects a PluginWeb_File whose BoxData.FolderId is null, so only files with a target folder pass
 * validation.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;

internal sealed class PluginWebFileValidator : AbstractValidator<PluginWeb_File>
{
    public PluginWebFileValidator()
    {
        RuleFor(file => file.BoxData.FolderId).NotNull();
    }
}
