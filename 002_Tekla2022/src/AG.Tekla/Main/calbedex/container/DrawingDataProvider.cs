/*
 * Exposes a Tekla model's drawings through IProjectDataProvider. Drawings are read once into a
 * cached list, and each drawing becomes a record whose child items describe its views. GetUsers
 * returns only up-to-date drawings and files the others, with a regeneration reason, into the
 * index that GetDataIndex returns, so that index holds entries only after GetUsers has run.
 * GetModels and GetPluginPropertyCollection build view GUIDs for 3D-type views from the same
 * inputs: rounded origin elevation and view name. GetPluginDocuments wraps project info, site
 * coordinates, the GetGroups result and the model offset into a single document, and several other
 * members return empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Shared.Models;
using Tekla.Structures.Drawing;
using Tekla.Structures.DrawingInternal;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

public sealed partial class DrawingDataProvider : IProjectDataProvider
{
    /// <summary>
    /// Source of project info, model name, origin and site data; GetGroups also passes it when
    /// listing model views.
    /// </summary>
    private readonly Model _model;
    /// <summary>
    /// Filled by GetDrawings only while it is empty, so later calls reuse the first snapshot
    /// instead of querying the model again.
    /// </summary>
    private readonly List<Drawing> _drawingList = new List<Drawing>();
    /// <summary>
    /// Keyed by the record built in GetUsers and valued with the regeneration reason; GetDataIndex
    /// hands out this same instance rather than a copy.
    /// </summary>
    private readonly Dictionary<Plugin_AbstractData, string> _objectsThatNeedToBeRegenerated = 
        new Dictionary<Plugin_AbstractData, string>();

    private readonly Dictionary<Drawing, List<Tekla.Structures.Drawing.View>> _viewsFromDrawingDict =
        new Dictionary<Drawing, List<Tekla.Structures.Drawing.View>>();

    /// <summary>
    /// Drawing property-name cache, reloaded by GetDrawingProperties whenever it is null or empty.
    /// </summary>
    private List<string> _drawingPropertiesList = new List<string>();
    public DrawingDataProvider(Model aModel)
    {
        _model = aModel;
    }

    /// <inheritdoc/>
    public List<GroupRecord> GetGroups()
    {
        var tags = new List<GroupRecord>();
        IEnumerable<Tekla.Structures.Model.UI.View> views = ModelHelpers2.GetModelViews(_model);
        var hwnd = ModelHelpers2.FindDialogWindowHandle();
        string viewName = HandleValidator.GetInstance().GetName(hwnd);
        // Takes the first model view whose name ends the name resolved from the dialog window
        // handle; with no match the method returns an empty list.
        var subWindow = views?.FirstOrDefault(z => viewName.EndsWith(z.Name));

        if (subWindow != null)
        {
            // Carries the matched view's GUID, with its numeric ID set directly as the value and
            // value fetching turned off.
            var locationIdTag = new GroupRecord
            {
                Name = StringPool.GetString(744488533),
                Guid = subWindow.Identifier.GUID.ToString()
            };
            locationIdTag.SetSupportsValueFetching(false);
            locationIdTag.SetValue(subWindow.Identifier.ID.ToString());
            tags.Add(locationIdTag);

            // Fixed pooled name and GUID, with the base point marker setting's text as the value.
            var locationTypeTag = new GroupRecord
            {
                Name = StringPool.GetString(744488515),
                Guid = StringPool.GetString(744488554)
            };
            locationTypeTag.SetSupportsValueFetching(false);
            locationTypeTag.SetValue(BasePointSettings.Marker.ToString());
            tags.Add(locationTypeTag);
        }
        return tags;
    }

    /// <inheritdoc/>
    public Dictionary<Plugin_AbstractData, string> GetDataIndex()
    {
        return _objectsThatNeedToBeRegenerated;
    }

    /// <inheritdoc/>
    public List<PluginSettings4> GetUsers()
    {
        var concretePourViewList = new List<PluginSettings4>();
        var pourViewList = new List<PluginSettings4>();
        var drawings = GetDrawings();
        // A null project GUID becomes an empty string, so every record gets a non-null Label.
        string projectGuid = _model.GetProjectInfo().GUID ?? string.Empty;
        foreach (var item in drawings)
        {
            var blueprint = new PluginSettings4();
            blueprint.Name = item.Name;
            blueprint.Guid = GetGuid(item);
            blueprint.SetFolder(GetID(item));
            blueprint.Description = DrawingHelper.GetDescription(item);
            // Receives null rather than an empty list when the drawing has no valid views.
            blueprint.SetItems(GetPluginPropertyCollection(item));
            blueprint.Label = projectGuid;

            // Any status other than up to date, for example a drawing whose parts changed, sends
            // the record to the regeneration index and leaves it out of the returned list.
            var hasStatus = item.UpToDateStatus != DrawingUpToDateStatus.DrawingIsUpToDate;

            if (hasStatus)
            {
                // A record already in the index keeps its first reason; nothing is added again.
                if (_objectsThatNeedToBeRegenerated.ContainsKey(blueprint) == false)
                {
                    var reason = CommandFactory.Instance.GetNeedsRegenerationText();
                    _objectsThatNeedToBeRegenerated.Add(blueprint, reason);
                }
            }
            else
            {
                pourViewList.Add(blueprint);
            }
        }

        concretePourViewList.AddRange(pourViewList);
        return concretePourViewList;
    }

    /// <inheritdoc/>
    public List<PluginDataItem> GetPluginData()
    {
        return new List<PluginDataItem>();
    }

    /// <inheritdoc/>
    public string GetPluginName()
    {
        return _model?.GetProjectInfo().Name ?? string.Empty;
    }

    /// <inheritdoc/>
    public List<PluginSettings> GetModels()
    {
        var ls = new List<PluginSettings>();
        foreach (var drawing in GetDrawings())
        {
            var views = GetViewsFromDrawing(drawing);

            foreach (var view in views)
            {
                // Only valid views of a 3D type become entries; every other view is skipped.
                if (DrawingHelper.IsValidDatabaseObject(view) == false) continue;
                if (DrawingHelper.HasView3DType(view) == false) continue;

                var objectId = GetID(view);
                // Rounding to two decimals before conversion makes nearby elevations match:
                // 3000.004 and 2999.996 both round to 3000.00.
                var pinZ = UnitConverter.ToMetricLength(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));

                // Unnamed views get a pooled prefix plus their view type, so they still have a
                // display name.
                var viewName = string.IsNullOrWhiteSpace(view.Name) ? StringPool.GetString(744485316) + view.ViewType.ToString() : view.Name;

                // Views with the same name at the same rounded elevation get the same GUID, even
                // when they come from different drawings.
                var viewGuid = DrawingHelper.CreateCalbedexGuid(pinZ.ToString(), viewName).ToString();

                // A repeated GUID merges into the first entry by adding the view's ID to Tags
                // once; scale and limit stay those of the first view.
                if (ls.Exists(x => x.Guid == viewGuid))
                {
                    var existing = ls.Find(x => x.Guid == viewGuid);
                    if (!existing.Tags.Exists(x => x == objectId))
                        existing.Tags.Add(objectId);
                }
                else
                {
                    var viewBlueprint = new PluginSettings
                    {
                        Name = viewName,
                        Guid = viewGuid
                    };
                    viewBlueprint.SetScale(pinZ);
                    viewBlueprint.SetLimit(view.GetIdentifier().ID);
                    viewBlueprint.Tags = new List<string> { objectId };
                    ls.Add(viewBlueprint);
                }
            }
        }

        return ls;
    }

    /// <inheritdoc/>
    public List<FileEntry2> GetPluginDocuments()
    {
        var plugin_Documents = new List<FileEntry2>();
        // A null model only triggers a warning and gives an empty list.
        if (Guards.WarnIfNull(_model, StringPool.GetString(744488586)) == false) return plugin_Documents;

        // Configuration 0 is passed to the site-coordinate lookup.
        var buildConfig = 0;
        var origin = DrawingHelper.GetModelOrigin(_model);
        // The stored location is the negated model origin, so an origin of (10, 0, 5) is saved as
        // (-10, 0, -5).
        var offset = -origin;
        List<XElement> siteElements = DrawingHelper.GetBuildingSiteCoordinates(buildConfig, out Vector32 translation, out double trueNorth);

        var projectInfo = _model.GetProjectInfo();
        var projectGuid = projectInfo.GUID;
        // A project GUID that does not parse gives Guid.Empty as the building GUID, while
        // document.Guid keeps the raw string.
        if (!Guid.TryParse(projectGuid, out Guid id))
            id = Guid.Empty;
        var document = new FileEntry2();
        document.Name = ModelHelpers2.GetModelName(_model);
        document.BuildingSiteName = _model.GetInfo().ModelName;
        document.Guid = projectGuid;
        document.SetBuildingGuid(id);
        document.SetGroups(GetGroups());
        document.SetPluginData(GetPluginData());
        document.SetProjectItems(new List<ProjectItem>());
        document.SiteElements = siteElements;
        document.SetLocation(offset);
        plugin_Documents.Add(document);

        return plugin_Documents;
    }

    /// <inheritdoc/>
    public List<string> GetPluginInformationKeys()
    {
        // Each Tekla property name is turned into a key; GetPropertyValue and GetPropertyMap map
        // keys back with GetPropertyNameForTekla.
        var names = GetDrawingProperties().Select(x => PropertyNameHelper.MakeTableDataFromCalbedex(x));
        return names.ToList();
    }
    /// <inheritdoc/>
    public string GetPropertyValue(string aGUID, string aInformationKey)
    {
        var information = string.Empty;
        var propertyName = PropertyNameHelper.GetPropertyNameForTekla(aInformationKey);
        // Linear search over the cached drawings, comparing identifier GUID strings.
        var drawing = GetDrawings().FirstOrDefault(x => GetGuid(x) == aGUID);
        if (drawing == null)
        {
            Logger.LogWarning(StringPool.GetString(744488625) + aGUID, null);
            return string.Empty;
        }
        information = ModelHelpers2.GetPropertyValueText(drawing, propertyName);

        return information;
    }

    /// <inheritdoc/>
    public Dictionary<string, string> GetPropertyMap(string aInformationKey)
    {
        var informationDict = new Dictionary<string, string>();
        var propertyName = PropertyNameHelper.GetPropertyNameForTekla(aInformationKey);
        foreach (var drawing in GetDrawings())
        {
            var drawingGuid = GetGuid(drawing);
            var information = ModelHelpers2.GetPropertyValueText(drawing, propertyName);
            // Dictionary.Add throws ArgumentException if two drawings produce the same GUID
            // string.
            informationDict.Add(drawingGuid, information);
        }
        return informationDict;
    }

    /// <inheritdoc/>
    public List<PluginSettings4> GetUsersByIds(List<string> aViewGUIDs)
    {
        return new List<PluginSettings4>();
    }

    /// <inheritdoc/>
    public byte[] GetBinary(string aDrawingGuid)
    {
        return new byte[0];
    }

    /// <inheritdoc/>
    public string GetTitle(string aGuid)
    {
        return string.Empty;
    }

    private List<Drawing> GetDrawings()
    {
        // When the model has no drawings the list stays empty, so every call queries again.
        if (_drawingList.Count <= 0)
        {
            var drawings = ModelHelpers2.GetAllDrawings();
            _drawingList.AddRange(drawings);
        }
        return _drawingList;
    }

    private List<PluginSettings3> GetPluginPropertyCollection(Drawing aDrawing)
    {
        var results = new List<PluginSettings3>();
        var views = GetViewsFromDrawing(aDrawing);

        // Views are sorted by raw name here, and the items are sorted again by display name below.
        views = views.OrderBy(x => x.Name).ToList();
        var drawingGuid = GetGuid(aDrawing);
        foreach (var view in views)
        {
            if (!DrawingHelper.IsValidDatabaseObject(view))
                continue;

            var viewName = string.IsNullOrWhiteSpace(view.Name) ? StringPool.GetString(744485316) + view.ViewType.ToString() : view.Name;

            // Built from the drawing GUID plus the raw name and type, not the display name, so
            // unnamed views of one type in a drawing share this GUID.
            var vguid = DrawingHelper.CreateCalbedexGuid(drawingGuid, (view.Name + view.ViewType.ToString())).ToString();
            string pinCoordinatesUUID = string.Empty;
            // Only 3D-type views get a Title; for others it stays an empty string.
            if (DrawingHelper.HasView3DType(view))
            {
                var pinZ = UnitConverter.ToMetricLength(Math.Round(view.ViewCoordinateSystem.Origin.Z, 2));
                var pinCoordinatesGUID = DrawingHelper.CreateCalbedexGuid((pinZ).ToString(), viewName);
                pinCoordinatesUUID = pinCoordinatesGUID.ToString();
            }
            var item = new PluginSettings3
            {
                Name = viewName,
                Guid = vguid
            };
            // SetName receives the numeric view ID, while the Name property keeps the display
            // name.
            item.SetName(GetID(view));
            item.Title = pinCoordinatesUUID;
            results.Add(item);
        }

        // An empty result is returned as null, not as an empty list.
        if (results.Count <= 0)
            return null;

        results = results.OrderBy(z => z.Name).ToList();
        return results;
    }

    private static string GetGuid(Tekla.Structures.Drawing.DatabaseObject aObject)
    {
        // A null object yields the text of Guid.Empty instead of throwing.
        if (aObject == null)
        {
            Guid empty = Guid.Empty;
            return empty.ToString();
        }
        return aObject.GetIdentifier().GUID.ToString();
    }

    private static string GetID(Tekla.Structures.Drawing.DatabaseObject aObject)
    {
        // A null object yields a pooled string instead of throwing.
        if (aObject == null)
        {
            return StringPool.GetString(744384137);
        }
        return aObject.GetIdentifier().ID.ToString();
    }

    private List<string> GetDrawingProperties()
    {
        if (_drawingPropertiesList == null || _drawingPropertiesList.Count == 0)
            _drawingPropertiesList = ModelHelpers2.GetPropertyNames(typeof(Drawing));
        return _drawingPropertiesList;
    }

    /// <inheritdoc/>
    public List<BasePointInfo> GetViews()
    {
        var points = new List<BasePointInfo>();
        foreach (BasePoint basepoint in ModelHelpers2.GetBasePointList())
        {
            var tempPoint = new BasePointInfo();
            tempPoint.Name = basepoint.Name;
            tempPoint.Guid = basepoint.Guid.ToString();
            tempPoint.SetProjectBasePoint(basepoint.IsProjectBasePoint);
            tempPoint.SetAngleToNorth(basepoint.AngleToNorth);
            // The model location is unitized, then passed to SetInModel with its axes reordered as
            // (Y, Z, X).
            var inModel = GeometryExtensions.Unitize(new Tekla.Structures.Geometry3d.Point(basepoint.LocationInModelX,
                basepoint.LocationInModelY, basepoint.LocationInModelZ));
            // Converted to metric in NorthSouth, Elevation, EastWest order before being stored as
            // the setup vector.
            var internalMatrix = UnitConverter.ToMetricVectorFromPoint(
                new Tekla.Structures.Geometry3d.Point(basepoint.NorthSouth, basepoint.Elevation, basepoint.EastWest));
            tempPoint.SetSetupMatrix(new Vector32(internalMatrix.X, internalMatrix.Y, internalMatrix.Z));
            tempPoint.SetInModel(new Vector32(inModel.Y, inModel.Z, inModel.X));
            points.Add(tempPoint);
        }
        return points;
    }
}
