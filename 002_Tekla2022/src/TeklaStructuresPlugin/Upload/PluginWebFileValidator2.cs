/*
 * Rejects a PluginWeb_File whose BoxData.FolderId is null and checks nothing else.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;

internal sealed class PluginWebFileValidator2 : AbstractValidator<PluginWeb_File>
{
    public PluginWebFileValidator2()
    {
        RuleFor(file => file.BoxData.FolderId).NotNull();
    }
}
