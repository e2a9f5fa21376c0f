/*
 * Supplies one text property, named by a caller-supplied tag, for drawings, models and views, and
 * fills it from per-file values that the upload session's gateway holds under that tag. The
 * constructor resolves the tag to a definition id through CustomPropertyIdCache and fixes the
 * settings that the getters report. ProcessFiles fills values only while the enabled flag is off,
 * and then turns the flag on. GetFileValue refuses to read until that flag is on, so ProcessFiles
 * has to run first.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed partial class PropertiesConfig_Custom_CalbedexFileGuid : FilePropertyHandler
{
    public PropertiesConfig_Custom_CalbedexFileGuid(string tag)
    {
        this.lookupKey = tag;
        // The tag is resolved once here and not looked up again, so GetPropertyDefinitionId
        // returns this id for the lifetime of the instance.
        this.definitionId = (LongId)(long)CustomPropertyIdCache.GetIdForName(tag);
        propertyType = PropertyKind.Text;
        assetTypes = new List<ViewKind>()
        {
            ViewKind.Drawing, ViewKind.Model, ViewKind.View
        };
        columnWidth = 150;
        sortOrder = Int32.MaxValue;
        isVisible = true;
        isFontSubtle = true;
    }

    public override string GetDisplayName() => lookupKey;
    public override LongId GetPropertyDefinitionId() => definitionId;
    public override List<ViewKind> GetAssetTypes() => assetTypes;
    /// <summary>
    /// ExpectedSmallestAmbit reports sortOrder, which the constructor sets to Int32.MaxValue, and
    /// GetPriority reports columnWidth, which it sets to 150.
    /// </summary>
    public override int ExpectedSmallestAmbit() => sortOrder;
    public override int GetPriority() => columnWidth;
    public override bool SupportsEditing() => isVisible;
    public override PropertyKind GetAssetKind() => propertyType;
    public override bool RequiresReload() => true;
    public override bool ShouldSkip() => isFontSubtle;
    public override string GetDescription() => MessageCatalog.CustomPropertyDescription.Translate();

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        var property = new PluginWeb_Property()
        {
            PropertyName = GetDisplayName(),
            PropertyDefinitionMasterID = GetPropertyDefinitionId(),
            RequiredForAssetTypes = GetAssetTypes(),
            PropertyType = GetAssetKind(),
            IsFontSubtle = true
        };
        return property;
    }

    public override void ProcessFiles(UploadPluginBase settings, List<PluginWeb_File> listFiles)
    {
        if (!GetEnabled())
        {
            var filesMap = settings.GetUploadSession();
            var tag = GetDisplayName();
            // Values are keyed by NativeFileGuid. A file with no entry leaves value null, and the
            // whitespace check below skips it the same way it skips a blank entry.
            var dict = filesMap.GetGateway().GetValues(tag);

            foreach (var f in listFiles)
            {
                string value;
                dict.TryGetValue(f.NativeFileGuid, out value);
                if (string.IsNullOrWhiteSpace(value))
                {
                    continue;
                }

                // A file that already carries this definition id has its text overwritten, so it
                // never gets a second copy of the property.
                var g = f.GetPropertyIfExists(GetPropertyDefinitionId());
                if (g != null)
                {
                    g.TextValue = value;
                    continue;
                }

                // Add our property to files that has matching key in file properties
                var p = GetEmptyPropertyObject();
                p.TextValue = value;
                f.Properties.Add(p);
            }
        }

        // With isFontSubtle left true by the constructor, the first call turns the flag on. Later
        // calls then skip the fill, and GetFileValue stops throwing.
        if (ShouldSkip())
        {
            SetEnabled(true);
        }
    }

    protected override bool ValidateFileProperty(UploadPluginBase Settings, PluginWeb_File file, PluginWeb_Property property,
        object v, ref string error)
    {
        throw new NotImplementedException(ResourceStrings.LookupString(-337316428));
    }

    public override bool CanProcess(UploadPluginBase settings, List<PluginWeb_File> listFiles)
    {
        throw new NotImplementedException(ResourceStrings.LookupString(-337316428));
    }

    public override string GetFileValue(PluginWeb_File file)
    {
        // Reading before ProcessFiles has set the flag fails with ProviderException. Once the flag
        // is on, a file without the property yields null.
        if (!GetEnabled())
        {
            throw new ProviderException("Cache is disabled");
        }
        
        var p = file.GetPropertyIfExists(GetPropertyDefinitionId());
        return p?.TextValue;
    }

    public override bool IsRequired(UploadPluginBase settings)
    {
        return false;
    }

    public override bool CheckEditable(UploadPluginBase settings, PluginWeb_File file, out string error)
    {
        error = string.Empty;
        return false;
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> folders, PluginWeb_File file)
    {
        return false;
    }

    public override bool IsPropertyValueValid(PluginWeb_File selFile, PluginWeb_Property property,
        out string message)
    {
        message = String.Empty;
        return true;
    }
}
