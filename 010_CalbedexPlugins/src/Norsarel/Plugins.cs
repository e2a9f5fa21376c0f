/*
 * Defines a text property for drawings and views whose value comes from the backend's discipline
 * selector. PopulateValues writes either the selector's constant sub-discipline or a grouping path
 * found by the file's Guid. IsSatisfied holds once any model file carries a non-blank value.
 * GetModelRPCValue always fails, while TryParseValue stores any injected value as text.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class DisciplineProperty : CustomPropertyBase
{
    /// <summary>
    /// Both statics are set once in the static constructor; GetTextValue uses the literal -993
    /// directly, so it must stay equal to propertyId.
    /// </summary>
    private static readonly string propertyName;
    private static readonly int propertyId;

    static DisciplineProperty()
    {
        propertyName = ResourceFactory.Localize(ResourceStrings.Get(-697933849));
        propertyId = -993;
    }
    public override string PropertyName => propertyName;
    public override EntityId PropertyDefinitionId => (EntityId)(long)propertyId;

    public override List<AssetType> RequiredAssetTypes => new List<AssetType> { AssetType.Drawing, AssetType.View };
    public override int MaxLength => 100;

    public override int DisplayOrder => 20;

    public override PropertyTypeEnum PropertyType => PropertyTypeEnum.Text;

    /// <summary>
    /// Construct a new <see cref="PluginWeb_Property"/>-instance.
    /// </summary>
    public override PluginWeb_Property MakePropertyPayload() => new PluginWeb_Property
    {
        PropertyName = PropertyName,
        RequiredForAssetTypes = ListConverter.Convert(RequiredAssetTypes),
        PropertyDefinitionMasterID = PropertyDefinitionId,
        PropertyType = PropertyType,
        TextValue = null,
        DropdownValue = null
    };

    public static string GetTextValue(PluginWeb_File? file) => file?.GetPropertyIfExists((EntityId)(-993L))?.TextValue;

    /// <summary>
    /// Always fails with a fixed resource message.
    /// </summary>
    public override bool GetModelRPCValue(UploadContext ctx, PluginWeb_File file, out string errorMessage)
    {
        errorMessage = ResourceStrings.Get(-697934823);
        return false;
    }

    public override bool IsFolderExcluded(List<PluginWeb_Folder> validFolders, PluginWeb_File file) => false;

    /// <summary>
    /// Scans all backend model files, not just the ones being populated; files without the property
    /// are skipped. An empty list gives false.
    /// </summary>
    public override bool IsSatisfied(UploadContext ctx)
    {
        foreach (var file in ctx.GetBackend().ModelFiles)
        {
            var drawingTp = file.GetPropertyIfExists(PropertyDefinitionId);
            if (drawingTp == null) continue;
            if (!string.IsNullOrWhiteSpace(drawingTp.TextValue))
            {
                return true;
            }
        }
        return false;
    }

    public override void PopulateValues(UploadContext ctx, List<PluginWeb_File> itemsToPopulate)
    {
        PluginWeb_File file;
        PluginWeb_Property? itemPayload;
        // With no selector the method returns before touching any file, so every payload keeps its
        // previous text.
        var disciplineSelection = ctx.GetBackend().Discipline.GetDisciplineSelector();
        if (disciplineSelection is null) return;

        foreach (var itemInPayload in itemsToPopulate)
        {
            file = itemInPayload;
            itemPayload = GetModelForUpload(file);
            if (itemPayload is null) continue;

            // A constant sub-discipline wins, and the grouping lookup is skipped for that file.
            if (disciplineSelection.ConstantSubDiscipline) // Fixed Sub Discipline
            {
                itemPayload.TextValue = disciplineSelection.ConstantValueSubDiscipline;
                continue;
            }

            // When the sub-discipline is blank and not constant, the file's existing text is left
            // unchanged.
            if (!String.IsNullOrWhiteSpace(disciplineSelection.SubDiscipline))
                itemPayload.TextValue = ctx.GetDeepGroupings().TryFindDrawingGroupPathFor(file.Guid, disciplineSelection.SubDiscipline);
        }
    }

    protected override bool TryParseValue(UploadContext ctx, PluginWeb_File file, PluginWeb_Property? itemPayload, System.Object valueToInject, ref string errorMessage)
    {
        if (itemPayload is not null)
        {
            // Convert.ToString turns a null value into an empty string, so this branch always
            // succeeds.
            itemPayload.TextValue = Convert.ToString(valueToInject);
            return true;
        }

        // Replaces any earlier message instead of appending to it.
        errorMessage = $"{file.Name}{ResourceStrings.Get(-697934772)}";
        return false;
    }

    /// <summary>
    /// Reads through GetModelForUpload, while the static GetTextValue reads the file's property by
    /// its literal id.
    /// </summary>
    public override string GetDisplayValue(PluginWeb_File file) => GetModelForUpload(file)?.TextValue;

    public override bool IsApplicable(UploadContext ctx, List<PluginWeb_File> files) => true;
}
