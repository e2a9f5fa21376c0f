internal sealed partial class ModelPropertyHandler : FilePropertyHandler
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName()
    {
        return MessageCatalog.VisaAttributeTitle.GetText();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override LongId GetPropertyDefinitionId()
    {
        // The fixed negative id identifies this property; GetEmptyPropertyObject copies it into
        // PropertyDefinitionMasterID, so both always agree.
        return (LongId)(-986L);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Collections.Generic.List<ViewKind> GetAssetTypes()
    {
        // Only Model views are listed. A new list is built on each call, so a caller that changes
        // the returned list does not affect later calls.
        return new System.Collections.Generic.List<ViewKind> { ViewKind.Model };
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPriority()
    {
        return 200;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int ExpectedSmallestAmbit()
    {
        return 3;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool SupportsEditing()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PropertyKind GetAssetKind()
    {
        return PropertyKind.Text;
    }

    /// <summary>
    /// Stays null until SetItems or ProcessFiles assigns it. GetItems hands back this same list
    /// reference, not a copy.
    /// </summary>
    private System.Collections.Generic.List<EntryCopy> entryCopies;

    public System.Collections.Generic.List<EntryCopy> GetItems()
    {
        return entryCopies;
    }

    public void SetItems(System.Collections.Generic.List<EntryCopy> copies)
    {
        entryCopies = copies;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDescription()
    {
        return MessageCatalog.VisaAttributeDescription.GetText();
    }

    public override Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property GetEmptyPropertyObject()
    {
        // Builds a blank property from this handler's own getters, so name, asset types, id and
        // kind always match the overrides above. The value fields all start null.
        Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property plugin_Property = new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property();
        plugin_Property.PropertyName = GetDisplayName();
        plugin_Property.RequiredForAssetTypes = GetAssetTypes();
        plugin_Property.PropertyDefinitionMasterID = GetPropertyDefinitionId();
        plugin_Property.PropertyType = GetAssetKind();
        plugin_Property.TextValue = null;
        plugin_Property.DropdownValue = null;
        plugin_Property.AdditionalText = null;
        return plugin_Property;
    }

    public override bool CheckEditable(UploadPluginBase plugin, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File pluginWeb_File, out string error)
    {
        // Reports every file as not editable and leaves the error empty.
        error = string.Empty;
        return false;
    }

    public override bool IsRequiredFor(System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Folder> directories, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File pluginWeb_File)
    {
        // The per-file requirement check is false for any folders and file, while IsRequired below
        // is true for any plugin.
        return false;
    }

    public override bool IsRequired(UploadPluginBase plugin)
    {
        return true;
    }

    public override void ProcessFiles(UploadPluginBase plugin, System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File> files)
    {
        // The list is filled only while it is null or empty. Each link from the plugin's upload
        // state becomes one EntryCopy. Once the list has entries, later calls leave it as it is,
        // so links added afterwards are not copied. An empty link list leaves it empty, and the
        // next call tries again. The files argument is not read.
        if (EnumHelpers.IsEmptyOrNullSequence(GetItems()))
        {
            SetItems(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(plugin.GetUploadState().GetLinks(), delegate(PluginData2 link)
            {
                EntryCopy result = new EntryCopy(link);
                return result;
            })));
        }
    }

    protected override bool ValidateFileProperty(UploadPluginBase plugin, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File notUsed, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property plugin_Property, object id, ref string error)
    {
        // Any id is accepted and stored as text. Convert.ToString turns a null id into an empty
        // string. The file argument and error are left untouched.
        plugin_Property.TextValue = System.Convert.ToString(id);
        return true;
    }

    public override string GetFileValue(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File pluginWeb_File)
    {
        // A file with no matching property yields an empty string rather than null.
        Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property pluginWeb_Property = FindPropertyFor(pluginWeb_File);
        if (pluginWeb_Property != null)
        {
            return pluginWeb_Property.TextValue;
        }

        return string.Empty;
    }

    public override bool CanProcess(UploadPluginBase plugin, System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File> files)
    {
        return true;
    }
}
