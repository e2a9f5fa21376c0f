/*
 * Maps a project section into an upload file record. MapToFile builds the base fields from the
 * section. ApplyMapping copies IDs, upload time and author from an export record, and ApplyContext
 * fills properties, file name and box data from a plugin context. Both later steps overwrite
 * fields set earlier.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;

internal sealed class PluginFileMapper : FileMapperBase<ProjectSection, ExportRecord2>
{
    public override PluginWeb_File MapToFile(ProjectSection section)
    {
        var file = new PluginWeb_File
        {
            NativeCadName = EnsureExtension(section.Name),
            Title = section.Name,
            FileName = BuildFileName(section.Name),
            NativeFileGuid = section.Guid,
            SourceModelGuid = section.Code
        };
        // This placeholder GUID is replaced by the record summary when ApplyMapping runs.
        file.DrawingExternalId = Guid.NewGuid().ToString();
        file.ParentGuid = string.Empty;
        // A section whose GetItems returns non-null is a Drawing; otherwise it is a View.
        file.FileAssetType = section.GetItems() != null ? ViewKind.Drawing : ViewKind.View;
        file.SheetNumber = section.Label;
        file.PreviewSelections = new List<PluginWeb_PreviewSelection>();
        return file;
    }

    public override void ApplyMapping(PluginWeb_File file, ExportRecord2 record)
    {
        file.DrawingExternalId = record.GetSummary();
        file.BuildingModelExternalId = record.GetName();
        file.BuildingModelId = (LongId)record.GetSize();
        // The creation time is converted to local time and formatted with a resource-supplied
        // format string.
        file.LastUpload = record.GetCreated().ToLocalTime().ToString(ResourceStrings.LookupString(-337345503));
        file.ExistingBimTitle = record.GetAuthor();
    }

    public override void ApplyContext(PluginWeb_File file, IPluginContext context, Nullable<LongId> fileOverride = null)
    {
        // The selection is the context service whose GUID equals the file's NativeFileGuid, or
        // null when there is no context or no match.
        IProjectSelection selection = context != null ? context.GetServices().Find(x => x.GetGuid() == file.NativeFileGuid) : null;

        List<PluginWeb_Property> properties = null;
        if (context != null)
        {
            List<IProjectEntry> entries = context.GetEntries();
            properties = entries == null ? null : PropertyConversions.ToPluginWebProperties(entries, selection?.GetTagsOrEmpty());
        }
        // Properties fall back to an empty list when the context or its entries are null.
        file.Properties = properties ?? new List<PluginWeb_Property>();

        var displayName = selection?.GetDisplayName();
        // A non-blank display name replaces FileName; a blank or missing one keeps the sanitized
        // name.
        file.FileName = !string.IsNullOrWhiteSpace(displayName) ? displayName : file.FileName;

        // This branch returns early, so the ProjectRecord branch below never runs here. With a
        // BoxDataHolder context but no selection, BoxData is left unchanged.
        if (selection is PropertyDraft || context is BoxDataHolder)
        {
            if (selection != null)
            {
                file.BoxData = PluginWeb_BoxData.From((PropertyDraft)selection);
            }
            return;
        }
        if (selection is ProjectRecord || context is DrawingSet)
        {
            file.BoxData = PluginWeb_BoxData.From((ProjectRecord)selection, context);
        }
    }

    private string BuildFileName(string name)
    {
        name = SystemHelpers.SanitizeFileName(name);
        name = EnsureExtension(name);
        return name;
    }

    private string EnsureExtension(string name)
    {
        // Appends the extension only when it is missing, so a name that already ends with it is
        // unchanged; null passes through.
        if (name != null && !name.EndsWith(ResourceStrings.LookupString(-337330527)))
            name += ResourceStrings.LookupString(-337330527);
        return name;
    }
}
