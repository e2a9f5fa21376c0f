/*
 * Describes one file for upload: its names, identifiers, box data, properties, preview selections
 * and asset kind, and it implements IUploadableFile. Properties can be looked up by definition id,
 * and the asset kind sorts the file into the drawing group or the model group.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;


namespace Calbedex.Plugins.Core.Upload.RPC.Models;

public class PluginWeb_File : IUploadableFile
{
    /// <summary>
    /// Starts as an empty string, while the other string properties start as null.
    /// </summary>
    public string ExistingBimTitle { get; set; } = string.Empty;

    public string                             NativeCadName      { get; set; }
    public string                             Title              { get; set; }
    public string                             FileName           { get; set; }
    public string                             SourceModelGuid    { get; set; }
    public string                             NativeFileGuid     { get; set; }
    public string                             DrawingExternalId  { get; set; }
    public LongId                             BuildingModelId    { get; set; }
    public string                             BuildingModelExternalId { get; set; }
    public string                             ParentGuid { get; set; }
    public PluginWeb_BoxData                  BoxData            { get; set; }
    /// <summary>
    /// Starts as an empty list, so GetPropertyIfExists works on a new instance; setting it to null
    /// would make that lookup throw.
    /// </summary>
    public List<PluginWeb_Property>           Properties         { get; set; } = new List<PluginWeb_Property>();
    public KeyValueBooleanNumber              RoomsExport        { get; set; }
    public ResourceKind                       FileAssetType      { get; set; }
    public string                             SheetNumber        { get; set; }
    public string                             LastUpload         { get; set; }
    public string                             IFCConfiguration   { get; set; }
    public List<PluginWeb_PreviewSelection>   PreviewSelections  { get; set; }


    /// <summary>
    /// Returns the first property whose PropertyDefinitionMasterID equals the id, or the default
    /// value (null for a class) when none matches.
    /// </summary>
    public PluginWeb_Property GetPropertyIfExists(LongId propertyMasterId)
    {
        return Properties.Find(x => x.PropertyDefinitionMasterID == propertyMasterId);
    }

    /// <summary>
    /// Drawing and View count as drawings, and Model and IFC count as models, so the two checks
    /// never both hold and any other kind satisfies neither.
    /// </summary>
    public bool IsDrawing() => FileAssetType == ResourceKind.Drawing ||
                               FileAssetType == ResourceKind.View;

    public bool IsModel() => FileAssetType == ResourceKind.Model ||
                             FileAssetType == ResourceKind.IFC;
}
