/*
 * Turns an upload request into a PluginWeb_File and then adds more data to it. BuildFile fills
 * names, GUIDs, asset type and sheet number from the context. ApplyOptions then overwrites upload
 * metadata from a descriptor. ApplyCatalog matches a catalog template by the file's NativeFileGuid
 * to fill properties, file name and box data, so it needs a file that BuildFile has already
 * filled.
 */
using System;
using System.Collections.Generic;

using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class FileModelMapper : FileBuilderBase<RequestContext, FileDescriptor>
{
    public override PluginWeb_File BuildFile(RequestContext context)
    {
        var file = new PluginWeb_File
        {
            NativeCadName = EnsureExtension(context.Name),
            Title = context.Name,
            FileName = GetSafeFileName(context.Name),
            NativeFileGuid = context.Guid,
            SourceModelGuid = context.SourceModelGuid
        };

        // Gets a new random GUID here; ApplyOptions overwrites it with the descriptor's
        // description.
        file.DrawingExternalId = Guid.NewGuid().ToString();
        file.ParentGuid = string.Empty;
        // A context without a model is sent as a document, otherwise as a model.
        file.FileAssetType = context.GetModel() == null ? ResourceKind.Document : ResourceKind.Model;
        file.SheetNumber = context.SheetNumber;
        file.PreviewSelections = new List<PluginWeb_PreviewSelection>();
        return file;
    }

    public override void ApplyOptions(PluginWeb_File file, FileDescriptor descriptor)
    {
        file.DrawingExternalId = descriptor.GetDescription();
        file.BuildingModelExternalId = descriptor.GetBuildingModelExternalId();
        file.BuildingModelId = (LongId)descriptor.GetBuildingModelId();
        // The upload time is converted to local time and formatted with a pattern from the string
        // table.
        file.LastUpload = descriptor.GetLastUpload().ToLocalTime().ToString(StringTable.Get(-260661553));
        file.ExistingBimTitle = descriptor.GetExistingBimTitle();
    }

    public override void ApplyCatalog(PluginWeb_File file, IProjectCatalog catalog, LongId? modelId = null)
    {
        // List.Find yields the first template whose file GUID matches, or null if none matches or
        // there is no catalog.
        var template = catalog != null
            ? catalog.GetTemplates().Find(item => item.GetFileGuid() == file.NativeFileGuid)
            : null;

        List<PluginWeb_Property> properties = null;
        if (catalog != null)
        {
            var projects = catalog.GetProjectInfos();
            if (projects != null)
            {
                properties = PropertyConverterExtensions.ToPropertyList(projects, template?.GetAvailableModels());
            }
        }

        file.Properties = properties ?? new List<PluginWeb_Property>();
        // A non-blank selection key on the template replaces the sanitized name set by BuildFile.
        file.FileName = !string.IsNullOrWhiteSpace(template?.GetSelectionKey()) ? template?.GetSelectionKey() : file.FileName;

        // Box items end processing here, so the ElementWithBox branch below is skipped for them;
        // BoxData is left untouched when no template matched.
        if (template is BoxItem || catalog is IBoxItemMarker)
        {
            if (template != null)
            {
                file.BoxData = PluginWeb_BoxData.From((BoxItem)template);
            }

            return;
        }

        if (template is ElementWithBox || catalog is IBoxOwner)
        {
            file.BoxData = PluginWeb_BoxData.From((ElementWithBox)template, catalog);
        }
    }

    private string GetSafeFileName(string name)
    {
        name = AppDataPaths.SanitizeFileName(name);
        name = EnsureExtension(name);
        return name;
    }

    private string EnsureExtension(string name)
    {
        // A null name passes through, and the suffix is appended only when it is absent, so
        // repeated calls do not double it.
        if (name != null && !name.EndsWith(StringTable.Get(-260660145)))
        {
            name += StringTable.Get(-260660145);
        }

        return name;
    }
}
