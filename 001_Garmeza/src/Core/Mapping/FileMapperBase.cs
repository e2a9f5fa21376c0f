/*
 * Base for mappers that build a PluginWeb_File from a source and apply a file to a target or to a
 * plugin context.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal abstract class FileMapperBase<TSource, TTarget> {
    public abstract PluginWeb_File MapToFile(TSource source);

    public abstract void ApplyMapping(PluginWeb_File file, TTarget target);

    public abstract void ApplyContext(PluginWeb_File file, IPluginContext context, LongId? id);
}
