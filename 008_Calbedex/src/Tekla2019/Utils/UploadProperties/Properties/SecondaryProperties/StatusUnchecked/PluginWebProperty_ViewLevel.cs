/*
 * Defines three upload property providers that fill text properties on drawing and view files: the
 * building level, the discipline and the sub-discipline. The level provider resolves each file to
 * a view asset, either through a drawing's selected default viewport or through the view's own
 * file GUID. It matches that asset's elevation against the building model's levels and stores the
 * chosen level and status flags on the shared view asset. Later, when a drawing's default view
 * changes, the provider looks up those stored flags again by asset GUID, so PopulateFileProperties
 * has to run before TrySetValue reads them. The two discipline providers copy either a constant or
 * a drawing field named in the upload's discipline settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class LevelPropertyProvider : PropertyProviderBase
{
    /// <summary>
    /// Random GUID created once per process, so it cannot equal a real view asset GUID.
    /// ApplyViewPortName passes it in place of an asset GUID, and TrySetValue recognises it as a
    /// request to blank the level label.
    /// </summary>
    private static readonly string emptyViewPortMarker;
    private readonly string propertyNameText;
    private readonly string unlinkedNote;
    private readonly string missingLevelText;

    static LevelPropertyProvider()
    {
        emptyViewPortMarker = Guid.NewGuid().ToString();
    }

    public LevelPropertyProvider()
    {
        // Display strings are resolved once per instance rather than on every call.
        propertyNameText = ResourceLoader.GetString(StringTable.Get(258904622));
        unlinkedNote = ResourceLoader.GetString(StringTable.Get(258899749));
        missingLevelText = ResourceLoader.GetString(StringTable.Get(258904576));
    }

    public override string PropertyName()
    {
        return propertyNameText;
    }
    public override PropertyDefinitionId PropertyDefinitionId()
    {
        return global::PropertyDefinitionId.Level;
    }
    public override List<FileAssetType> RequiredForAssetTypes()
    {
        return new List<FileAssetType>()
        {
            FileAssetType.Drawing,
            FileAssetType.View,
        };
    }
    public override int GetOrderNo()
    {
        return 125;
    }
    public override int ValueLength()
    {
        return 11;
    }      
    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    /// <summary>
    /// Returns an empty shell property: text, dropdown and note start as null until
    /// PopulateFileProperties or TrySetValue fills them.
    /// </summary>
    public override PluginWeb_Property BuildProperty()
    {
        PluginWeb_Property tepoPro = new PluginWeb_Property();
        tepoPro.PropertyName = PropertyName();
        tepoPro.RequiredForAssetTypes = CollectionHelper.ToAssetTypeList(RequiredForAssetTypes());
        tepoPro.PropertyDefinitionMasterID = PropertyDefinitionId();
        tepoPro.PropertyType = PropertyType();
        tepoPro.TextValue = null;
        tepoPro.DropdownValue = null;
        tepoPro.AdditionalText = null;
        return tepoPro;
    }
    /// <summary>
    /// Reports the property as not applicable for every file and returns a fixed message.
    /// </summary>
    public override bool IsPropertyApplicable(PluginContext tepoPack, PluginWeb_File tepoFile, out string tepoMessage)
    {
        tepoMessage = StringTable.Get(258904599);
        return false;
    }
    public override bool IsPropertyRequired(List<PluginWeb_Folder> tepoFolders, PluginWeb_File tepoFile)
    {
        return false;
    }

    public override bool IsEnabled(PluginContext tepoPack)
    {
        return true;
    }
    public override List<CustomPropertyId> CustomPropertyIds()
    {
        return new List<CustomPropertyId>
        {
            CustomPropertyId.ActiveViewPropertyId
        };
    }

    /// <summary>
    /// Runs only when the DefaultView property changed; any other property change is ignored. It
    /// derives a view asset GUID for the file and hands it to FillProperty so the level label
    /// follows the new view.
    /// </summary>
    protected override void ApplyViewPortName(PluginContext tepoPack, PropertyProviderBase tepoProperty, PluginWeb_File tepoFile, object tepoCustomPropertyData)
    {
        if (tepoProperty.PropertyDefinitionId() != global::PropertyDefinitionId.DefaultView) return;

        var viewGuid = string.Empty;
        // A file with a matching model key gets the sentinel, which clears the label instead of
        // looking up a viewport.
        if (ModelAssetPropertyProvider.HasMatchingModelKey(tepoFile)) viewGuid = emptyViewPortMarker;
        else
        {
            var entryId = ModelAssetPropertyProvider.GetDropdownEntryId(tepoFile);
            // Null-conditional chain: a missing file record, a missing viewport list or no
            // viewport with the selected entry id leaves viewGuid empty. TrySetValue rejects an
            // empty GUID.
            var viewPort = tepoPack.Upload().GetByFileGuid(tepoFile.Guid)?.ViewPorts?.Find(vp => vp.Guid == entryId);
            if (viewPort != null) viewGuid = viewPort.BindingLink ?? string.Empty;
        }

        var tepoMessage = string.Empty;
        // A failed refill is only logged as info with the returned message; nothing is thrown and
        // the property keeps its previous value.
        if (!FillProperty(tepoPack, tepoFile, viewGuid, ref tepoMessage)) Diagnostics2.Log().WriteInfo(StringTable.Get(258904795) + tepoMessage, null, false, true);
    }
    /// <summary>
    /// Fetches the building model's levels once and reuses them for every file. Levels without an
    /// elevation are dropped because GetSimilarLevel reads Elevation.Value unguarded. If the
    /// service returns nothing, both lists stay empty, so no level matches and each writable asset
    /// falls through to the synthetic-level branch.
    /// </summary>
    public override void PopulateFileProperties(PluginContext tepoPack, List<PluginWeb_File> tepoFiles)
    {
        var tepoLevels = new List<ViewLevel>();
        var tepoBimFileMapping = new List<ResponseLevelsElevationMapping>();

        LevelMapping tepoLevelMapping = tepoPack.Services().Api().GetLevels(tepoPack.Upload().Project.BuildingID, tepoPack.Upload().Project.BuildingModelID);
        if (tepoLevelMapping?.Levels != null)
        {
            tepoLevels = tepoLevelMapping.Levels.Where(add => add.Elevation.HasValue).ToList();
        }
        if (tepoLevelMapping?.ElevationMappings != null) tepoBimFileMapping = tepoLevelMapping?.ElevationMappings;

        List<ViewAsset> tepoAssets = tepoPack.Upload().ViewAssets;
        foreach (PluginWeb_File tepoFile in tepoFiles)
        {
            ViewAsset tepoAssetPath = null;
            var tepoPath = tepoPack.Upload().GetByFileGuid(tepoFile.Guid);
            switch (tepoFile.FileAssetType)
            {
                case FileAssetType.Drawing: tepoAssetPath = GetViewAssetFromDrawing(tepoPath, tepoFile, tepoAssets); break;
                case FileAssetType.View: tepoAssetPath = GetViewAssetFromView(tepoPath, tepoAssets); break;
                // Model and IFC files are skipped outright. Any other unlisted type falls to
                // default with a null asset and is skipped at the null check below.
                case FileAssetType.Model: continue;
                case FileAssetType.IFC: continue;
                default: break;
            }
            if (tepoAssetPath == null) continue;

            // The matched level is stored on the shared view asset even when the file has no
            // property to write, so later TrySetValue calls for drawings bound to this asset still
            // see it.
            tepoAssetPath.Level = GetSimilarLevel(tepoAssetPath, tepoLevels, tepoBimFileMapping);
            PluginWeb_Property tepoProperty = GetPropertyToWrite(tepoFile);
            if (tepoProperty == null) continue;

            // Assumes a real match; reset to false below when a placeholder level has to be built.
            tepoAssetPath.SetCalculated(true);
            if (tepoAssetPath.Level == null)
            {
                // Assets listed as unlinked in the upload settings are marked not listed and later
                // show missingLevelText. Any other unmatched asset is flagged level-unknown and
                // gets the unlinked note.
                if (tepoPack.Upload().Settings.GetUnlinkedAssetGuids().Contains(tepoAssetPath.Guid)) tepoAssetPath.SetNotListed(true);
                else
                {
                    tepoAssetPath.SetNotListed(false);
                    tepoAssetPath.SetLevelUnknown(true);
                    tepoProperty.AdditionalText = unlinkedNote;
                }
                // A placeholder level built from the asset's own name and elevation, with UserType
                // Invalid. It guarantees Level is non-null, so the label formatting here and in
                // TrySetValue can read Level.Name and Level.Elevation.
                tepoAssetPath.Level = new ViewLevel()
                {
                    Name = tepoAssetPath.Name,
                    ExternalID = ExternalIdGenerator.Create(tepoAssetPath.Guid, tepoPack.Upload().Project.ExternalID, null),
                    Elevation = tepoAssetPath.GetElevation(),
                    DefaultDrawingExternalID = null,
                    DefaultDrawingName = null,
                    UserType = LevelUserTypeEnum.Invalid
                };
                tepoAssetPath.SetCalculated(false);
            }

            // Not-listed assets show the fixed missing text; all others show the formatted name
            // and elevation of the matched or placeholder level.
            tepoProperty.TextValue = tepoAssetPath.IsNotListed() ? missingLevelText : LevelLabelFormatter.Format(tepoAssetPath.Level.Name, tepoAssetPath.Level.Elevation.Value);
        }
    }

    /// <summary>
    /// First, picks the elevation mapping nearest to the asset within 0.01, with ties kept by first
    /// found (strict &lt;). For example, with the asset at 3.005 and mappings at 3.004 and 3.012,
    /// the distances are 0.001 and 0.007, so 3.004 wins. Then it scans the levels: a level whose
    /// ExternalID equals the mapped id is returned at once, even if a closer-elevation level was
    /// seen earlier. Otherwise the nearest level within 0.2 wins; with the asset at 3.05 and levels
    /// at 3.0 and 3.2, 3.0 is chosen (0.05 &lt; 0.15), while a single level at 3.3 (0.25) yields
    /// null.
    /// </summary>
    private ViewLevel GetSimilarLevel(ViewAsset teppa, List<ViewLevel> tepoLevels, List<ResponseLevelsElevationMapping> tepoBimFileMapping)
    {
        string tepoLevelExternalID = string.Empty;
        double minDist = 0.01;
        foreach (ResponseLevelsElevationMapping tepoMapping in tepoBimFileMapping)
        {
            if (Math.Abs(tepoMapping.Elevation - teppa.GetElevation()) < minDist)
            {
                minDist = Math.Abs(tepoMapping.Elevation - teppa.GetElevation());
                tepoLevelExternalID = tepoMapping.ExternalID;
            }
        }

        var searchedElevation = 0.2;
        var tepoElevation = teppa.GetElevation();
        ViewLevel tepoSimilarLevel = null;
        foreach (ViewLevel tepoLevel in tepoLevels)
        {
            if (tepoLevelExternalID == tepoLevel.ExternalID)
            {
                tepoSimilarLevel = tepoLevel;
                break;
            }
            if (Math.Abs(tepoLevel.Elevation.Value - tepoElevation) < searchedElevation)
            {
                searchedElevation = Math.Abs(tepoLevel.Elevation.Value - tepoElevation);
                tepoSimilarLevel = tepoLevel;
            }
        }
        return tepoSimilarLevel;
    }
    /// <summary>
    /// Follows a drawing's selected DefaultView dropdown entry to the viewport with that GUID in
    /// the file record, then that viewport's BindingLink to a view asset GUID. It returns null at
    /// the first missing link.
    /// </summary>
    private ViewAsset GetViewAssetFromDrawing(FileRecord tepoPath, PluginWeb_File tepoFile, List<ViewAsset> tepoAssets)
    {
        PluginWeb_Property tepoProp = tepoFile.GetPropertyIfExists(global::PropertyDefinitionId.DefaultView);
        var selectedEntryId = tepoProp?.DropdownValue?.SelectedEntry?.Id;
        if (selectedEntryId == null) return null;
        var tepoViewport = tepoPath.ViewPorts.Find(vp => vp.Guid == selectedEntryId);
        if (tepoViewport == null || tepoViewport.BindingLink == null) return null;
        return tepoAssets.Find(ass => ass.Guid == tepoViewport.BindingLink);
    }
    /// <summary>
    /// A view file maps to the view asset whose file GUID equals the file record's GUID; the first
    /// match wins.
    /// </summary>
    private ViewAsset GetViewAssetFromView(FileRecord tepoPath, List<ViewAsset> tepoAssets)
    {
        return tepoAssets.Find(ass => ass.GetFileGuid() == tepoPath.Guid);
    }

    /// <summary>
    /// The custom data is a view asset GUID or the sentinel. An empty value or an unknown GUID
    /// returns false with a message. The sentinel blanks the label. A known asset takes its label
    /// from the Level and flags that PopulateFileProperties stored on it.
    /// </summary>
    protected override bool TrySetValue(PluginContext tepoPack, PluginWeb_File tepoFile, PluginWeb_Property tepoProperty, object tepoCustomPropertyData, ref string tepoMessage)
    {
        var tepoGuid = Convert.ToString(tepoCustomPropertyData);
        if(string.IsNullOrEmpty(tepoGuid))
        {
            tepoMessage = string.Format(StringTable.Get(258907511), tepoCustomPropertyData);
            return false;
        }
        if (tepoGuid == emptyViewPortMarker)
        { 
            tepoProperty.TextValue = string.Empty;
            tepoProperty.AdditionalText = null;
            return true;
        }
        var tepoTeppa = tepoPack.Upload().ViewAssets.Find(fa => fa.Guid == tepoGuid);
        if (tepoTeppa == null)
        {
            tepoMessage = StringTable.Get(258907440) + tepoGuid;
            return false;
        }
        // Clears any note left from a previous value before deciding whether the new asset needs
        // one.
        tepoProperty.AdditionalText = null;
        if (tepoTeppa.IsNotListed())
        {
            tepoProperty.TextValue = missingLevelText;
            return true;
        }
        tepoProperty.TextValue = LevelLabelFormatter.Format(tepoTeppa.Level.Name, tepoTeppa.Level.Elevation.Value);
        if (tepoTeppa.IsLevelUnknown()) tepoProperty.AdditionalText = unlinkedNote;
        return true;
    }

    /// <summary>
    /// Returns an empty string, not null, when the file has no property to write.
    /// </summary>
    public override string GetTextValue(PluginWeb_File tepoFile)
    {
        PluginWeb_Property tepoProperty = GetPropertyToWrite(tepoFile);
        if (tepoProperty != null) return tepoProperty.TextValue;
        return string.Empty;
    }

    public override bool AllowsAnyFile(PluginContext tepoPack, List<PluginWeb_File> tepoFiles) => true;
}

/// <summary>
/// Same lifecycle as the discipline provider, but driven by the sub-discipline settings and with a
/// value length of 20. Name and id are static, so they are resolved once per type.
/// </summary>
internal sealed class SubDisciplineProvider : PropertyProviderBase
{
    private static readonly string subDisciplineName;
    private static readonly PropertyDefinitionId subDisciplineId;

    static SubDisciplineProvider()
    {
        subDisciplineName = ResourceLoader.GetString(StringTable.Get(258907695));
        subDisciplineId = global::PropertyDefinitionId.SubDiscipline;
    }

    #region Core-Methods
    public override string PropertyName() => subDisciplineName;
    public override PropertyDefinitionId PropertyDefinitionId() => subDisciplineId;
    public override List<FileAssetType> RequiredForAssetTypes()
    {
        return new List<FileAssetType>()
        {
            FileAssetType.Drawing,
            FileAssetType.View,
        };
    }
    public override int GetOrderNo()
    {
        return 100;
    }
    public override int ValueLength()
    {
        return 20;
    }
    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Text;
    }
    public override PluginWeb_Property BuildProperty()
    {
        PluginWeb_Property tepoProp = new PluginWeb_Property();
        tepoProp.PropertyName = PropertyName();
        tepoProp.RequiredForAssetTypes = CollectionHelper.ToAssetTypeList(RequiredForAssetTypes());
        tepoProp.PropertyDefinitionMasterID = PropertyDefinitionId();
        tepoProp.PropertyType = PropertyType();
        tepoProp.TextValue = null;
        tepoProp.DropdownValue = null;
        return tepoProp;
    }
    /// <summary>
    /// Null-safe static lookup that reads the property straight off the file; it returns null when
    /// the file, the property or its text is missing.
    /// </summary>
    public static string GetSubDisciplineText(PluginWeb_File tepoFile)
    {
        PluginWeb_Property tepoProp = tepoFile?.GetPropertyIfExists(subDisciplineId);
        if (tepoProp != null && tepoProp.TextValue != null) return tepoProp.TextValue;
        return null;
    }

    /// <summary>
    /// Never applicable per file; uses the same message key as DisciplineProvider.
    /// </summary>
    public override bool IsPropertyApplicable(PluginContext tepoPack, PluginWeb_File tepoFile, out string tepoMessage)
    {
        tepoMessage = StringTable.Get(258907601);
        return false;
    }
    public override bool IsPropertyRequired(List<PluginWeb_Folder> tepoFolders, PluginWeb_File tepoFile)
    {
        return false;
    }
    #endregion

    /// <summary>
    /// Enabled once any file in the whole upload, not just a given list, has a non-blank value for
    /// this property. With no files, or only blank values, it returns false.
    /// </summary>
    public override bool IsEnabled(PluginContext tepoPack)
    {
        foreach (PluginWeb_File tepoFile in tepoPack.Upload().Files)
        {
            PluginWeb_Property tepoProp = tepoFile.GetPropertyIfExists(PropertyDefinitionId());
            if (tepoProp == null) continue;
            if (string.IsNullOrWhiteSpace(tepoProp.TextValue)) continue;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Without a discipline selection in the settings nothing is written. Constant mode writes the
    /// same constant to every writable file. Otherwise each file's value is read from the drawing
    /// field named by the SubDiscipline setting, and a blank setting leaves existing values
    /// untouched.
    /// </summary>
    public override void PopulateFileProperties(PluginContext tepoPack, List<PluginWeb_File> tepoFiles)
    {
        PluginWeb_DisciplineSelection tepoDisc = tepoPack.Upload().Settings.GetDisciplineSelection();
        if (tepoDisc == null) return;

        foreach (PluginWeb_File tepoFile in tepoFiles)
        {
            PluginWeb_Property tepoProperty = GetPropertyToWrite(tepoFile);
            if (tepoProperty == null) continue;

            if (tepoDisc.ConstantSubDiscipline)
            {
                tepoProperty.TextValue = tepoDisc.ConstantValueSubDiscipline;
                continue;
            }

            if (!string.IsNullOrWhiteSpace(tepoDisc.SubDiscipline)) tepoProperty.TextValue = tepoPack.Drawings().GetFieldValue(tepoFile.Guid, tepoDisc.SubDiscipline);
        }
    }

    /// <summary>
    /// Fails with a file-named message when there is no property. Otherwise it stores the data as a
    /// string, and null data becomes an empty string through Convert.ToString.
    /// </summary>
    protected override bool TrySetValue(PluginContext tepoPack, PluginWeb_File tepoFile, PluginWeb_Property tepoProperty, object tepoCustomPropertyData, ref string tepoMessage)
    {
        if (tepoProperty == null) { tepoMessage = tepoFile.Name + StringTable.Get(258907524); return false; }
        tepoProperty.TextValue = Convert.ToString(tepoCustomPropertyData);
        return true;
    }

    /// <summary>
    /// Can return null when the file has no property to write, unlike LevelPropertyProvider's empty
    /// string.
    /// </summary>
    public override string GetTextValue(PluginWeb_File tepoFile)
    {
        PluginWeb_Property tepoProperty = GetPropertyToWrite(tepoFile);
        return tepoProperty?.TextValue;
    }

    public override bool AllowsAnyFile(PluginContext tepoPack, List<PluginWeb_File> tepoFiles) => true;
}

/// <summary>
/// Mirrors SubDisciplineProvider for the Discipline settings, with a value length of 19.
/// </summary>
internal sealed class DisciplineProvider : PropertyProviderBase
{
    private static readonly string disciplineName;
    private static readonly PropertyDefinitionId disciplineId;

    static DisciplineProvider()
    {
        disciplineName = ResourceLoader.GetString(StringTable.Get(258907584));
        disciplineId = global::PropertyDefinitionId.Discipline;
    }

    #region Core-Methods
    public override string PropertyName() => disciplineName;
    public override PropertyDefinitionId PropertyDefinitionId() => disciplineId;
    public override List<FileAssetType> RequiredForAssetTypes()
    {
        return new List<FileAssetType>()
        {
            FileAssetType.Drawing,
            FileAssetType.View,
        };
    }
    public override int GetOrderNo()
    {
        return 100;
    }
    public override int ValueLength()
    {
        return 19;
    }
    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Text;
    }
    public override PluginWeb_Property BuildProperty()
    {
        PluginWeb_Property tepoProp = new PluginWeb_Property();
        tepoProp.PropertyName = PropertyName();
        tepoProp.RequiredForAssetTypes = CollectionHelper.ToAssetTypeList(RequiredForAssetTypes());
        tepoProp.PropertyDefinitionMasterID = PropertyDefinitionId();
        tepoProp.PropertyType = PropertyType();
        tepoProp.TextValue = null;
        tepoProp.DropdownValue = null;
        return tepoProp;
    }
    public static string GetDisciplineText(PluginWeb_File tepoFile)
    {
        PluginWeb_Property tepoProp = tepoFile?.GetPropertyIfExists(disciplineId);
        if (tepoProp != null && tepoProp.TextValue != null) return tepoProp.TextValue;
        return null;
    }

    public override bool IsPropertyApplicable(PluginContext tepoPack, PluginWeb_File tepoFile, out string tepoMessage)
    {
        tepoMessage = StringTable.Get(258907601);
        return false;
    }
    public override bool IsPropertyRequired(List<PluginWeb_Folder> tepoFolders, PluginWeb_File tepoFile)
    {
        return false;
    }
    #endregion

    public override bool IsEnabled(PluginContext tepoPack)
    {
        foreach (PluginWeb_File tepoFile in tepoPack.Upload().Files)
        {
            PluginWeb_Property tepoProp = tepoFile.GetPropertyIfExists(PropertyDefinitionId());
            if (tepoProp == null) continue;
            if (string.IsNullOrWhiteSpace(tepoProp.TextValue)) continue;
            return true;
        }
        return false;
    }

    public override void PopulateFileProperties(PluginContext tepoPack, List<PluginWeb_File> tepoFiles)
    {
        PluginWeb_DisciplineSelection tepoDisc = tepoPack.Upload().Settings.GetDisciplineSelection();
        if (tepoDisc == null) return;

        foreach (PluginWeb_File tepoFile in tepoFiles)
        {
            PluginWeb_Property tepoProperty = GetPropertyToWrite(tepoFile);
            if (tepoProperty == null) continue;

            if (tepoDisc.ConstantDiscipline)
            {
                tepoProperty.TextValue = tepoDisc.ConstantValueDiscipline;
                continue;
            }

            if (!string.IsNullOrWhiteSpace(tepoDisc.Discipline)) tepoProperty.TextValue = tepoPack.Drawings().GetFieldValue(tepoFile.Guid, tepoDisc.Discipline);
        }
    }

    protected override bool TrySetValue(PluginContext tepoPack, PluginWeb_File tepoFile, PluginWeb_Property tepoProperty, object tepoCustomPropertyData, ref string tepoMessage)
    {
        if (tepoProperty == null) { tepoMessage = tepoFile.Name + StringTable.Get(258907524); return false; }
        tepoProperty.TextValue = Convert.ToString(tepoCustomPropertyData);
        return true;
    }

    /// <summary>
    /// Unlike the sub-discipline provider, reads through GetDisciplineText (GetPropertyIfExists)
    /// rather than GetPropertyToWrite, returning null when the property or its text is absent.
    /// </summary>
    public override string GetTextValue(PluginWeb_File tepoFile)
    {
        PluginWeb_File tepoObject = tepoFile;
        string tepoValue = GetDisciplineText(tepoObject);
        return tepoValue;
    }

    public override bool AllowsAnyFile(PluginContext tepoPack, List<PluginWeb_File> tepoFiles) => true;
}
