/*
 * Fills in plugin document state after population: the base point whose name matches the currently
 * selected object, and the name and sort order of the first model file in the file set.
 */
using System.Collections.Generic;
using Tekla.Structures.Model;

public sealed class BasePointSelector : PluginDocument
{
    /// <summary>
    /// Sentinel that is compared against the model file's sort order to set IsUnsetId.
    /// </summary>
    public static readonly int UnsetIdValue = -1324232523;

    public int? ModelId;

    public string ModelName;

    public bool IsUnsetId;

    public BasePoint MatchedBasePoint;

    public Dictionary<string, ItemData> ValuesByName = new Dictionary<string, ItemData>();

    protected override void OnPopulated(ComponentContext context, IUploadSessionView view, ImportResult importResult, ViewSettings settings, IFlagsHolder flags)
    {
        IElementInfo parametricObject = context.Tracker.Selected();
        string name = parametricObject.Name;
        foreach (BasePoint item in BasePointHelper.GetBasePoints())
        {
            // The first base point with a matching name wins. If none matches, MatchedBasePoint
            // keeps its previous value.
            if (item != null && item.Name.Equals(name))
            {
                MatchedBasePoint = item;
                break;
            }
        }
        IfcUploadFile modelFile = FileSet.Items.Find((IfcUploadFile file) => file.AssetType == ViewKind.Model);
        if (modelFile != null)
        {
            ModelName = modelFile.GetFileName();
            ModelId = modelFile.GetSortOrder();
            // When no model file exists, ModelName, ModelId and IsUnsetId all keep their previous
            // values.
            IsUnsetId = modelFile.GetSortOrder() == UnsetIdValue;
        }
    }
}
