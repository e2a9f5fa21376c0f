/// <summary>
/// Supplies a text title property for drawing, view, model and IFC files, and keeps each file's
/// Title in step with the property's TextValue. ProcessFiles fills the property on each file that
/// has one. For a drawing whose NativeFileGuid has a non-empty name in the list from
/// DisciplineHelper.GetUidFileNameList, that name without its suffix becomes both the value and the
/// Title. For any other file, the existing Title without its suffix becomes the value only.
/// ValidateFileProperty stores edited titles and passes models through unchanged. An empty edit
/// falls back to InitializeProperty, which derives the title from NativeCadName.
/// </summary>
internal sealed class CadTitlePropertyHandler : FilePropertyHandler
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName()
    {
        return MessageCatalog.VisaNameTitle.GetText();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override LongId GetPropertyDefinitionId()
    {
        return (LongId)(-987L);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Collections.Generic.List<ViewKind> GetAssetTypes()
    {
        return new System.Collections.Generic.List<ViewKind>
        {
            ViewKind.Drawing,
            ViewKind.View,
            ViewKind.Model,
            ViewKind.IFC
        };
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPriority()
    {
        // The level-mapping setting is read on every call, giving 425 when it is enabled and 225
        // otherwise. A change to the setting takes effect on the next call.
        if (PluginProvider.IsLevelMappingEnabled())
        {
            return 425;
        }

        return 225;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int ExpectedSmallestAmbit()
    {
        return 1;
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

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDescription()
    {
        return MessageCatalog.VisaNameDescription.GetText();
    }

    public override Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property GetEmptyPropertyObject()
    {
        // Same blank shape as other handlers, but AdditionalText is not assigned here and keeps
        // whatever the constructor gives it.
        Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property plugin_Property = new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property();
        plugin_Property.PropertyName = GetDisplayName();
        plugin_Property.RequiredForAssetTypes = GetAssetTypes();
        plugin_Property.PropertyDefinitionMasterID = GetPropertyDefinitionId();
        plugin_Property.PropertyType = GetAssetKind();
        plugin_Property.TextValue = null;
        plugin_Property.DropdownValue = null;
        return plugin_Property;
    }

    public override bool IsRequired(UploadPluginBase plugin)
    {
        return true;
    }

    public override bool CheckEditable(UploadPluginBase plugin, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File pluginWeb_File, out string error)
    {
        error = string.Empty;
        return false;
    }

    public override bool IsRequiredFor(System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Folder> directories, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File pluginWeb_File)
    {
        return false;
    }

    public override void ProcessFiles(UploadPluginBase plugin, System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File> files)
    {
        // The name list is fetched once, before the loop, so every file is matched against the
        // same list built for this property's definition id.
        System.Collections.Generic.List<Calbedex.Plugins.Core.Client.Shared.Models.KeyValueStringString> uidFileNames = DisciplineHelper.GetUidFileNameList(plugin, GetPropertyDefinitionId(), files);
        using (System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File>.Enumerator enumerator = files.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File file = enumerator.Current;
                Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property pluginWeb_Property = FindPropertyFor(file);
                if (pluginWeb_Property == null)
                {
                    // Files without this property are skipped, and no value is written for them.
                    continue;
                }

                try
                {
                    // Find returns the first entry whose Key equals the file's NativeFileGuid, or
                    // null. If the same key appears twice, the earlier entry wins.
                    Calbedex.Plugins.Core.Client.Shared.Models.KeyValueStringString keyValueStringString = uidFileNames.Find(delegate(Calbedex.Plugins.Core.Client.Shared.Models.KeyValueStringString keyMatch)
                    {
                        return keyMatch.Key == file.NativeFileGuid;
                    });
                    // The listed name is used only when an entry is found, both its key and value
                    // are non-empty, and the file is a drawing. For example, a view with a
                    // matching entry still takes the else branch.
                    if (keyValueStringString != null && !string.IsNullOrEmpty(keyValueStringString.Key) && !string.IsNullOrEmpty(keyValueStringString.Value) && file.IsDrawing())
                    {
                        string title = SystemHelpers.StripSuffix(keyValueStringString.Value);
                        pluginWeb_Property.TextValue = title;
                        file.Title = title;
                    }
                    else
                    {
                        // In this branch only the property value changes, and file.Title keeps its
                        // suffix.
                        string title = SystemHelpers.StripSuffix(file.Title);
                        pluginWeb_Property.TextValue = title;
                    }
                }
                catch (System.Exception exception)
                {
                    // A failure on one file is logged at debug level and the loop moves on. That
                    // file's property keeps whatever value it had before.
                    Logger.LogDebug(ResourceStrings.LookupString(-337314843), exception);
                }
            }
        }
    }

    protected override bool ValidateFileProperty(UploadPluginBase plugin, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File pluginWeb_File, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property plugin_Property, object id, ref string error)
    {
        // Models are accepted without changing their Title or property.
        if (pluginWeb_File.IsModel())
        {
            return true;
        }

        // A null id converts to an empty string and so takes the reset path below.
        string title = System.Convert.ToString(id);
        Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property pluginWeb_Property = FindPropertyFor(pluginWeb_File);
        if (pluginWeb_Property == null)
        {
            // A file without this property is rejected, and error is left unchanged.
            return false;
        }

        if (string.IsNullOrEmpty(title))
        {
            // An empty title is not stored. The property and Title are reset to the name derived
            // from NativeCadName instead.
            InitializeProperty(pluginWeb_File, pluginWeb_Property);
            return true;
        }

        // A non-empty title is stored as given, with no suffix stripping, unlike ProcessFiles and
        // InitializeProperty.
        pluginWeb_File.Title = title;
        pluginWeb_Property.TextValue = title;
        return true;
    }

    public override void InitializeProperty(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File pluginWeb_File, Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property pluginWeb_Property)
    {
        if (pluginWeb_Property == null)
        {
            // With no property, the file's Title is left untouched as well.
            return;
        }

        string title = SystemHelpers.StripSuffix(pluginWeb_File.NativeCadName);
        pluginWeb_File.Title = title;
        pluginWeb_Property.TextValue = title;
    }

    public override string GetFileValue(Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File pluginWeb_File)
    {
        Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Property pluginWeb_Property = FindPropertyFor(pluginWeb_File);
        if (pluginWeb_Property != null)
        {
            return pluginWeb_Property.TextValue;
        }

        // A missing property is logged as an error together with the file's GUID. Null is then
        // returned, so callers must handle a null value.
        Logger.LogError(string.Concat(ResourceStrings.LookupString(-337315636), pluginWeb_File.NativeFileGuid, ResourceStrings.LookupString(-337314871)), null);
        return null;
    }

    public override bool CanProcess(UploadPluginBase plugin, System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File> files)
    {
        return true;
    }
}
