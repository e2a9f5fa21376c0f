/*
 * Defines three text-valued property definitions for uploaded files: one fed from each file's IFC
 * configuration, one backed by the model's objects and one tied to drawing and view assets. Each
 * overrides the same PropertyDefinitionBase hooks. CreatePropertyDefinition builds the property
 * record with an empty value, ApplyToFiles fills in the per-file values, and TrySetValue writes
 * one value into one file's property. The model and view definitions build their item lists from
 * the context's model objects the first time ApplyToFiles finds the list empty, then reuse that
 * list on later calls. The view definition also queries project levels and, before committing,
 * maps a file's viewport to a view guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Read-only text property, required for IFC assets and hidden in folders, whose value is copied
/// from each file's IFCConfiguration during ApplyToFiles.
/// </summary>
internal sealed class IfcConfigurationProperty : PropertyDefinitionBase
{
    public override string GetPropertyName()
    {
        return StringResolver.Resolve(StringTable.Get(-587866970));
    }

    public override EntityId GetPropertyDefinitionMasterId()
    {
        return (EntityId)(-998L);
    }

    public override List<AssetType> GetRequiredForAssetTypes()
    {
        return new List<AssetType> { AssetType.IFC };
    }

    public override int MaxGetPropertyRequests()
    {
        return 0;
    }

    public override int GetGroupIndex()
    {
        return 0;
    }

    public override bool IsEditable()
    {
        return false;
    }

    public override PropertyTypeEnum GetPropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    public override string GetDisplayName()
    {
        return StringResolver.Resolve(StringTable.Get(-587866946));
    }

    /// <summary>
    /// The record starts with null text and dropdown values; ApplyToFiles or TrySetValue supply the
    /// text later. Unlike the other two definitions, it leaves AdditionalText unset.
    /// </summary>
    public override PluginWeb_Property CreatePropertyDefinition()
    {
        PluginWeb_Property property = (new PluginWeb_Property
        {
            PropertyName = this.GetPropertyName(),
            PropertyDefinitionMasterID = this.GetPropertyDefinitionMasterId(),
            PropertyType = this.GetPropertyType(),
            TextValue = null,
            RequiredForAssetTypes = AssetTypeConverter.ToServerAssetTypes(this.GetRequiredForAssetTypes()),
            DropdownValue = null
        });
        return property;
    }

    /// <summary>
    /// Files with no matching property are skipped. When IFCConfiguration is null or empty, the
    /// fixed fallback text is stored rather than an empty value, so the property is never left
    /// blank once applied.
    /// </summary>
    public override void ApplyToFiles(UploadContext context, List<PluginWeb_File> files)
    {
        PluginWeb_File current = null;
        PluginWeb_Property property = null;
        foreach (PluginWeb_File file in files)
        {
            current = file;
            property = GetProperty(file);
            if (null != property)
            {
                property.TextValue = (!string.IsNullOrEmpty(current.IFCConfiguration)) ? current.IFCConfiguration : "Cannot find selectedConfiguration";
            }
        }
        return;
    }

    /// <summary>
    /// There is no display value; it always reports false with an empty string.
    /// </summary>
    public override bool TryGetDisplayValue(UploadContext context, PluginWeb_File file, out string displayValue)
    {
        displayValue = string.Empty;
        return false;
    }

    public override bool IsVisibleInFolders(List<PluginWeb_Folder> folders, PluginWeb_File file)
    {
        return false;
    }

    public override bool ShouldCalculateCachedFilesPerFolder(UploadContext context)
    {
        return false;
    }

    /// <summary>
    /// Convert.ToString turns a null value into an empty string, so a null value clears the text
    /// rather than failing. The error path runs only when the property is null, and it builds its
    /// message from the file's NativeCadName.
    /// </summary>
    protected override bool TrySetValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string error)
    {
        if (null != property)
        {
            string text = Convert.ToString(value);
            property.TextValue = text;
            return true;
        }
        error = "Could not find property pl_Tekla_Revision for file " + file.NativeCadName + StringTable.Get(-587866891);
        return false;
    }

    /// <summary>
    /// Returns null when the file has no such property, whereas the model and view definitions
    /// return an empty string in that case.
    /// </summary>
    public override string GetCachedModelValue(PluginWeb_File file)
    {
        PluginWeb_Property property = GetProperty(file);
        return property?.TextValue;
    }

    public override bool IsApplicableTo(UploadContext context, List<PluginWeb_File> files)
    {
        return true;
    }
}

internal sealed partial class ModelProperty : PropertyDefinitionBase
{
    public override string GetPropertyName()
    {
        return StringResolver.Resolve(StringTable.Get(-587866149));
    }

    public override EntityId GetPropertyDefinitionMasterId()
    {
        return (EntityId)(-986L);
    }

    public override List<AssetType> GetRequiredForAssetTypes()
    {
        return new List<AssetType> { AssetType.Model };
    }

    public override int MaxGetPropertyRequests()
    {
        return 200;
    }

    public override int GetGroupIndex()
    {
        return 3;
    }

    public override bool IsEditable()
    {
        return true;
    }

    public override PropertyTypeEnum GetPropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    /// <summary>
    /// Returns the stored list as is, which may be null or empty until ApplyToFiles has built it.
    /// </summary>
    public List<ModelItem> GetItems()
    {
        return this.items;
    }

    public void SetItems(List<ModelItem> value)
    {
        items = value;
    }

    public override string GetDisplayName()
    {
        return StringResolver.Resolve(StringTable.Get(-587866131));
    }

    public override PluginWeb_Property CreatePropertyDefinition()
    {
        PluginWeb_Property property = (new PluginWeb_Property
        {
            PropertyName = this.GetPropertyName(),
            RequiredForAssetTypes = AssetTypeConverter.ToServerAssetTypes(this.GetRequiredForAssetTypes()),
            PropertyDefinitionMasterID = this.GetPropertyDefinitionMasterId(),
            PropertyType = GetPropertyType(),
            TextValue = null,
            DropdownValue = null,
            AdditionalText = null
        });
        return property;
    }

    public override bool TryGetDisplayValue(UploadContext context, PluginWeb_File file, out string displayValue)
    {
        bool ret = false;
        displayValue = string.Empty;
        return ret;
    }

    public override bool IsVisibleInFolders(List<PluginWeb_Folder> folders, PluginWeb_File file)
    {
        return false;
    }

    public override bool ShouldCalculateCachedFilesPerFolder(UploadContext context)
    {
        return true;
    }

    /// <summary>
    /// Only builds the item list; it does not write any file's property. The list is wrapped from
    /// the model's objects only when it is null or empty, so a list set earlier through SetItems is
    /// kept.
    /// </summary>
    public override void ApplyToFiles(UploadContext context, List<PluginWeb_File> files)
    {
        if((CollectionHelper.IsNullOrEmpty(this.GetItems()) == true))
        {
            List<ModelObject2> modelObjects = context.GetModel().GetObjects();
            List<ModelObject2> source = modelObjects;
            // Wraps each model object in its own ModelItem, one for one and in the model's order.
            Func<ModelObject2, ModelItem> selector = (ModelObject2 modelObject) =>
            {
                ModelObject2 current = modelObject;
                ModelItem realitem = new ModelItem(current);
                return realitem;
            }
            ;
            this.SetItems(Enumerable.ToList(Enumerable.Select(source, selector)));
        }
    }

    /// <summary>
    /// Stores the value's string form directly, with no lookup, and always reports success. The
    /// property is dereferenced without a null check.
    /// </summary>
    protected override bool TrySetValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string error)
    {
        bool result;
        property.TextValue = Convert.ToString(value);
        result = true;
        return result;
    }

    public override string GetCachedModelValue(PluginWeb_File file)
    {
        PluginWeb_Property property = GetProperty(file);
        if (null != property)
        {
            return property.TextValue;
        }
        return string.Empty;
    }

    public override bool IsApplicableTo(UploadContext context, List<PluginWeb_File> files)
    {
        return true;
    }

}

internal sealed partial class ViewProperty : PropertyDefinitionBase
{
    /// <summary>
    /// The name, note and placeholder texts are resolved once per instance, and the property's
    /// getters and setters reuse them.
    /// </summary>
    public ViewProperty()
    {
        this.PropertyName = StringResolver.Resolve(StringTable.Get(-587869998));
        this.AdditionalNote = StringResolver.Resolve(StringTable.Get(-587910901));
        this.PlaceholderValue = StringResolver.Resolve(StringTable.Get(-587869984));
    }

    /// <summary>
    /// A fresh random GUID string per process serves as the marker for "no view". TrySetValue
    /// treats it the same as an empty value, so it cannot be mistaken for a stored view guid.
    /// </summary>
    static ViewProperty()
    {
        ViewProperty.EmptyValueToken = System.Guid.NewGuid().ToString();
    }

    public override string GetPropertyName()
    {
        return this.PropertyName;
    }

    public override EntityId GetPropertyDefinitionMasterId()
    {
        return (EntityId)(-995L);
    }

    public override List<AssetType> GetRequiredForAssetTypes()
    {
        return new List<AssetType> { AssetType.Drawing, AssetType.View };
    }

    public override int MaxGetPropertyRequests()
    {
        return 125;
    }

    public override int GetGroupIndex()
    {
        return 11;
    }

    public override bool IsEditable()
    {
        return true;
    }

    public override PropertyTypeEnum GetPropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    public List<ViewItem> GetEntries()
    {
        return this.entries;
    }

    public void SetEntries(List<ViewItem> value)
    {
        entries = value;
    }

    public override string GetDisplayName()
    {
        return StringResolver.Resolve(StringTable.Get(-587866366));
    }

    public override PluginWeb_Property CreatePropertyDefinition()
    {
        PluginWeb_Property property = (new PluginWeb_Property
        {
            PropertyName = this.GetPropertyName(),
            RequiredForAssetTypes = AssetTypeConverter.ToServerAssetTypes(this.GetRequiredForAssetTypes()),
            PropertyDefinitionMasterID = this.GetPropertyDefinitionMasterId(),
            PropertyType = GetPropertyType(),
            TextValue = null,
            DropdownValue = null,
            AdditionalText = null
        });
        return property;
    }

    public override bool TryGetDisplayValue(UploadContext context, PluginWeb_File file, out string displayValue)
    {
        bool ret = false;
        displayValue = string.Empty;
        return ret;
    }

    public override bool IsVisibleInFolders(List<PluginWeb_Folder> foldersInCalbedex, PluginWeb_File file)
    {
        return false;
    }

    public override bool ShouldCalculateCachedFilesPerFolder(UploadContext context)
    {
        return true;
    }

    public override List<CustomPropertyId> GetCustomPropertyIds()
    {
        return (new List<CustomPropertyId> { Calbedex.Plugins.Core.Upload.RPC.Models.CustomPropertyId.ActiveViewPropertyId });
    }

    /// <summary>
    /// Queries levels on every call, before anything else, because each file's view assignment
    /// needs their ids and names. The entry list is built only when it is empty. AdditionalText is
    /// set only when the view has a note and is never cleared here, so a note from an earlier call
    /// remains.
    /// </summary>
    public override void ApplyToFiles(UploadContext context, List<PluginWeb_File> files)
    {
        LevelQueryResult levels = ContextFactory.QueryLevels(context.GetClient().GetConnection(), context.GetProject());
        if((CollectionHelper.IsNullOrEmpty(this.GetEntries()) == true))
        {
            List<ModelObject2> modelObjects = context.GetModel().GetObjects();
            List<ModelObject2> source = modelObjects;
            Func<ModelObject2, ViewItem> selector = (ModelObject2 modelObject) =>
            {
                ModelObject2 current = modelObject;
                ViewItem realitem = new ViewItem(current);
                return realitem;
            }
            ;
            this.SetEntries(Enumerable.ToList(Enumerable.Select(source, selector)));
        }
        foreach(PluginWeb_File file in files)
        {
            // Assignment has to come before FindViewForFile, so the lookup sees the views just
            // assigned to this file.
            ViewService.AssignViews(context.GetModel(), context.GetProject().ProjectId, file, levels.GetLevelIds(), levels.GetLevelNames(), this.GetEntries());
            ViewItem view = ViewService.FindViewForFile(context.GetModel(), file, this.GetEntries());
            if((null != view))
            {
                PluginWeb_Property property = GetProperty(file);
                if((null != property))
                {
                    if((view.HasNote() == true))
                    {
                        property.AdditionalText = this.AdditionalNote;
                    }
                    // A missing Number is formatted as 0 through GetValueOrDefault. Placeholder
                    // views show PlaceholderValue instead of a name.
                    property.TextValue = (view.IsPlaceholder() == false) ? DropdownHelper.FormatValue(view.Info.Name, view.Info.Number.GetValueOrDefault()) : this.PlaceholderValue;
                }
            }
        }
        return;
    }

    /// <summary>
    /// The value is a view guid. The lookup runs against the entries that ApplyToFiles built, so
    /// that list has to exist first. IsFontSubtle is reset first and comes back true only for
    /// placeholder views.
    /// </summary>
    protected override bool TrySetValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string error)
    {
        string guid = Convert.ToString(value);
        property.IsFontSubtle = false;
        // An empty guid or the process-wide EmptyValueToken clears both the text and the note, and
        // still counts as success.
        if (((string.IsNullOrEmpty(guid) == true)
                    || (guid == EmptyValueToken)))
        {
            property.TextValue = string.Empty;
            property.AdditionalText = null;
            return true;
        }
        ViewItem view;
        view = this.GetEntries().Find((ViewItem candidate) =>
        {
            ViewItem item = candidate;
            return item.Guid == guid;
        }
        );
        if ((null == view))
        {
            error = "Could not find view with guid " + guid;
            return false;
        }
        // The note is cleared before the placeholder branch, so a placeholder view never carries
        // the note text.
        property.AdditionalText = null;
        if ((view.IsPlaceholder() == true))
        {
            property.TextValue = this.PlaceholderValue;
            property.IsFontSubtle = true;
            return true;
        }
        property.TextValue = DropdownHelper.FormatValue(view.Info.Name, view.Info.Number.GetValueOrDefault());
        if ((view.HasNote() == true))
        {
            property.AdditionalText = this.AdditionalNote;
        }
        return true;
    }

    /// <summary>
    /// Acts only for non-model files whose definition has master id -997; every other combination
    /// returns at once. It finds a view guid for the file, either the empty token for a default
    /// viewport or the guid of the matching viewport, and stores it through TrySetCachedValue.
    /// </summary>
    protected override void SpecialPropertyHandlingBeforeCommitting(UploadContext context, PropertyDefinitionBase definition, PluginWeb_File file, object value)
    {
        if(((long)definition.GetPropertyDefinitionMasterId() != -997L) || file.IsModel())
        {
            return;
        }
        string cachedvalue = string.Empty;
        bool isDefault = ViewPortPropertyProvider.IsDefaultViewPort(file);
        if(isDefault == true)
        {
            cachedvalue = EmptyValueToken;
        }
        else
        {
            // The dropdown entry id picks a viewport among those of the model object whose guid
            // equals the file's NativeFileGuid. If no object, viewport list or match is found, the
            // cached value stays empty.
            var modelparttosearch = ViewPortPropertyProvider.GetDropdownEntryId(file);
            ViewPort viewport = context.GetModel().FindByGuid(file.NativeFileGuid)?.ViewPorts?.Find((ViewPort candidate) =>
            {
                ViewPort port = candidate;
                return port.Guid == modelparttosearch;
            }
            );
            if ((null != viewport))
            {
                // A viewport without a ViewGuid falls back to an empty string, and TrySetValue
                // treats that as clearing the value.
                cachedvalue = viewport.ViewGuid ?? string.Empty;
            }
        }
        string error = string.Empty;
        // A failure is only logged and the commit continues, because this method has no way to
        // report the error to its caller.
        if ((this.TrySetCachedValue(context, file, (object)cachedvalue, ref error) == false))
        {
            Logger.Error("INTERNAL ERROR: SpecialPropertyHandlingBeforeCommitting failed with: " + error, null);
        }

    }

    public override string GetCachedModelValue(PluginWeb_File file)
    {
        PluginWeb_Property property = GetProperty(file);
        if (null != property)
        {
            return property.TextValue;
        }
        return string.Empty;
    }

    public override bool IsApplicableTo(UploadContext context, List<PluginWeb_File> selectedFilesInCalbedex)
    {
        return true;
    }
}
