using FluentValidation;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Validates the individual file objects in the request
/// </summary>
internal sealed class PluginFileRecordValidator : AbstractValidator<PluginWeb_File>
{
    public PluginFileRecordValidator()
    {
        RuleFor(x => x.FileName).NotEmpty();
        RuleFor(x => x.BoxData.FolderId).NotNull();
    }
}
