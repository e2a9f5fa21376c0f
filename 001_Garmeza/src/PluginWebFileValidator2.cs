/*
 * FluentValidation rules for an uploaded web file.
 */
using FluentValidation;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class PluginWebFileValidator2 : AbstractValidator<PluginWeb_File>
{
	public PluginWebFileValidator2()
	{
		// NotEmpty rejects null, empty and whitespace-only names.
		base.RuleFor((PluginWeb_File w) => w.FileName).NotEmpty<PluginWeb_File, string>();
		base.RuleFor((PluginWeb_File w) => w.BoxData.FolderId).NotNull<PluginWeb_File, LongId?>();
	}
}
