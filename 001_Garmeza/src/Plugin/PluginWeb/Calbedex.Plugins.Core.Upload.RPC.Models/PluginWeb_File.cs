using FluentValidation;
using FluentValidation.Validators;

using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class PluginWebFileValidator : AbstractValidator<PluginWeb_File>
{
    public PluginWebFileValidator()
    {
        RuleFor(file => file.BoxData.FolderId).NotNull();
    }
}
