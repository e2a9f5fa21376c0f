/*
 * Exports structural-model views and drawing sheets into an export package through the overrides
 * of an export-pipeline base class. OnBeforeItem prepares shared state: an id registry, the
 * drawing list and a paused drawing auto-fetch. ExecuteItem then prints and converts one drawing
 * sheet per call. RunStep writes the selected model objects with an oriented bounding box,
 * CommitStep adds grid data and CleanupStep writes a report. CleanupStep reads the registry and
 * the object list that RunStep filled, so it must run after RunStep. OnReset drops that state and
 * restores auto-fetch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;
using Tekla.Structures.Drawing;
using Tekla.Structures.DrawingInternal;
using Tekla.Structures.Geometry3d;

public sealed partial class DrawingExporter : ExportPipeline<BasePointSelector>
{
    /// <summary>
    /// Model that every export step reads from. It is set once in the constructor.
    /// </summary>
    private readonly Tekla.Structures.Model.Model model;

    /// <summary>
    /// Registry created fresh in OnBeforeItem. RunStep hands it to the object exporter, reads its
    /// entry count for the size warning, and CleanupStep passes it to the report. It is null after
    /// OnReset.
    /// </summary>
    private ModelIdRegistry modelIdRegistry;

    /// <summary>
    /// Auto-fetch value saved in OnBeforeItem so that OnReset can put it back.
    /// </summary>
    private bool orignalAutoFetch;

    /// <summary>
    /// Drawings loaded once per run in OnBeforeItem. ExecuteItem searches this list by identifier
    /// instead of querying again for each item.
    /// </summary>
    private List<Drawing> _drawings;

    /// <summary>
    /// Objects exported by RunStep, kept so that CleanupStep can include them in the report.
    /// </summary>
    private List<Tekla.Structures.Model.ModelObject> selectObj;

    /// <summary>
    /// Next numeric file name that AllocateFileName hands out. It is static, so numbering continues
    /// across exporter instances for the life of the process.
    /// </summary>
    private static int count = 1;

    /// <summary>
    /// Static map from a file id to its numeric base name, so the same id gets the same base name
    /// each time it is exported in this process.
    /// </summary>
    private static Dictionary<string, int> dwgPathFirstNameIdPair = new Dictionary<string, int>();

    public DrawingExporter(Tekla.Structures.Model.Model model)
       : base(
           ValidationState.GetCadVersion(),
           ValidationState.GetPluginVersionString()
       )
    {
        this.model = model;
    }

    protected override bool TryValidateOptions(out MessageCatalog.FormattedMessage failure)
    {
        // Validation never fails here: a message is filled in only to satisfy the out parameter,
        // and the method returns true.
        failure = new MessageCatalog.FormattedMessage(ResourceStrings.LookupString(-337299055), Array.Empty<object>());
        return true;
    }

    public override void OnBeforeItem(BasePointSelector data)
    {
        // The base preparation runs first, then the per-run state is rebuilt, so nothing from an
        // earlier run leaks into this one.
        base.OnBeforeItem(data);
        modelIdRegistry = new ModelIdRegistry();
        // The current auto-fetch value is saved before the drawings are loaded, and auto-fetch is
        // switched off only afterwards.
        orignalAutoFetch = DrawingEnumeratorBase.AutoFetch;
        _drawings = BasePointHelper.GetDrawings();
        DrawingEnumeratorBase.AutoFetch = false;
    }

    protected override void OnReset()
    {
        // Clearing the registry and the lists here means CleanupStep must not run again after a
        // reset without another OnBeforeItem.
        modelIdRegistry = null;
        _drawings?.Clear();
        selectObj?.Clear();
        // Restores the auto-fetch setting saved in OnBeforeItem.
        DrawingEnumeratorBase.AutoFetch = orignalAutoFetch;
        base.OnReset();
    }

    public override void CommitStep(ExportPackage package, BasePointSelector batchData, IfcUploadFile modelFile, DefaultRule exportSettings)
    {
        try
        {
            // Grids are built from the model using the settings offset and the matched base point.
            // A null or empty result ends the step with only a log entry.
            List<GridSet> grids = GridLineFactory.CreateGrids(model, exportSettings.Offset, batchData.MatchedBasePoint);
            if (grids == null || grids.Count == 0)
            {
                Logger.LogInfo(ResourceStrings.LookupString(-337298996), null);
                return;
            }

            // The grid XML is written to the package working directory. It is added to the
            // documents only when the writer returns a file reference.
            FileReference2 gridFile = ProjectXmlWriter.WriteProjectXml(package.WorkingDirectory, grids);
            if (gridFile != null)
            {
                package.Documents.Add(gridFile);
            }
        }
        catch (Exception e)
        {
            // Grid failures are logged and swallowed, so a grid error never stops the rest of the
            // export.
            Logger.LogError(ResourceStrings.LookupString(-337299421), e);
        }
    }

    public override ExportResult ExecuteItem(ExportPackage package, BasePointSelector batchData, WebFileRecord drawingInfo, DefaultRule exportSettings)
    {
        // Auto-fetch is switched off for the length of this item, and the previous value is
        // restored after the try block.
        bool autoFetch = DrawingEnumeratorBase.AutoFetch;
        DrawingEnumeratorBase.AutoFetch = false;
        // The template is disposed in the finally block whatever path the method takes.
        TemplateFile template = new TemplateFile();
        ExportResult result = null;
        try
        {
            template.LocateTemplate();
            // The located template is copied into the model folder before the sheet is printed.
            template.CopyTo(Path.Combine(model.GetInfo().ModelPath, Path.Combine(ResourceStrings.LookupString(-337299339))));
            // The drawing is matched by comparing its numeric identifier, as a string, with the
            // record's notes. If nothing matches, the drawing is null.
            Drawing drawing = _drawings.FirstOrDefault(x => x.GetIdentifier().ID.ToString() == drawingInfo.GetNotes());
            string reportTitle = string.Empty;
            try
            {
                // Activating the drawing is needed before its sheet can be printed. The finally
                // block closes it again.
                DrawingHandler.Instance.SetActiveDrawing(drawing, false);
            }
            catch (CannotPerformOperationDrawingNotUpToDateException e)
            {
                Logger.LogWarning(ResourceStrings.LookupString(-337299354) + drawingInfo.Title + ResourceStrings.LookupString(-337299385), e);
                // A drawing that is not up to date gives a failed result tied to this file id
                // (flag true), while the generic failures below pass false and an empty id.
                return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.DrawingNotUpToDate, true, drawingInfo.GetFileId());
            }

            // ExportSheet returns a result only on failure. On success it returns null and sets
            // reportTitle to the drawing hash through the ref parameter.
            result = ExportSheet(package, template, drawingInfo, drawing, batchData, ref reportTitle, exportSettings);
            if (result != null)
            {
                return result;
            }

            // IsEmptyDrawing records empty drawings under their file id in this shared dictionary.
            // Such items return null here without the package identity being set below.
            if (requestBatch.Properties.ContainsKey(drawingInfo.GetFileId()))
            {
                return null;
            }

            package.ProjectIdentifier = drawingInfo.GetFileId();
            package.Signature = exportSettings.Guid;
            package.ReportTitle = reportTitle;
        }
        catch (FileNotFoundException e)
        {
            // A missing template or drawing file is logged and reported with the same failed
            // result as any other exception.
            Logger.LogError(ResourceStrings.LookupString(-337299299), e);
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.ExportFailed, false, string.Empty);
        }
        catch (Exception e)
        {
            Logger.LogError(ResourceStrings.LookupString(-337299299), e);
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.ExportFailed, false, string.Empty);
        }
        finally
        {
            template?.Dispose();
            // The active drawing is closed even when an earlier step threw or returned.
            DrawingHandler.Instance.CloseActiveDrawing(false);
        }
        DrawingEnumeratorBase.AutoFetch = autoFetch;
        return result;
    }

    public override ExportResult RunStep(ExportPackage package, BasePointSelector batchData, IfcUploadFile modelFile, DefaultRule exportSettings)
    {
        // Stays null unless the dirty branch runs. That branch fills it in through
        // ComputeOrientedBox and stores it in PendingName.
        string globalBox = null;
        double rotation = exportSettings.Rotation;
        Vector3D offset = exportSettings.Offset;
        Vector3D origin = exportSettings.Origin;

        Logger.LogDebug(ResourceStrings.LookupString(-337299201), null);
        // Nothing is exported when the selector has no changes. The method then returns null, the
        // same value as a success.
        if (batchData.IsDirty())
        {
            Tekla.Structures.Model.UI.View println_view = BasePointHelper.FindViewById(model, batchData.ModelId);
            package.SetProgramType(CadProgram.Tekla);
            Logger.LogInfo(ResourceStrings.LookupString(-337299233) + println_view?.Name + ResourceStrings.LookupString(-337355855), null);
            string fileName = ResourceStrings.LookupString(-337299262);
            ModelXmlExporter exporter = new ModelXmlExporter(model);
            exporter.SetResolver(modelIdRegistry);
            List<Point> points = new List<Point>();
            // The exporter writes the objects to the working directory and fills points with their
            // geometry. It is given scale 1 and the settings offset.
            selectObj = exporter.ExportObjects(batchData.IsUnsetId, Path.Combine(package.WorkingDirectory, fileName), points, 1f, GeometryExtensions.ToPoint(offset));
            // An empty export fails. The message depends on IsUnsetId: when it is set, the object
            // list came from the view, so the message says the view was empty.
            if (selectObj.Count < 1)
            {
                if (!batchData.IsUnsetId)
                {
                    return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.NoObjectsFound, false, string.Empty);
                }
                return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.NoObjectsInView, false, string.Empty);
            }

            Logger.LogDebug(ResourceStrings.LookupString(-337298638), null);
            string localBox;
            // The negated offset is passed so that ComputeOrientedBox can add the offset back
            // before turning the box into global coordinates.
            ComputeOrientedBox(points, -offset, 0.5, origin, rotation, out localBox, out globalBox);
            // The global box is widened by 20 on every side before the overlap test, while the
            // references below are parsed with no margin.
            BoundingBox exportBounds = ParseBoundingBox(globalBox, 20d);
            Logger.LogInfo(ResourceStrings.LookupString(-337298663), null);

            int overlapping = 0;
            int outside = 0;
            // Each model reference other than the file being exported is tested. Its name must
            // hold a box in the same XML form.
            foreach (ModelReference reference in PluginProvider.GetInstance().ProgramLink().GetModelReferences(batchData.FileCount))
            {
                if (modelFile.GetModelId() != reference.GetId())
                {
                    if (!string.IsNullOrEmpty(reference?.GetName()))
                    {
                        try
                        {
                            BoundingBox referenceBounds = ParseBoundingBox(reference.GetName(), 0d);
                            if (exportBounds.Intersects(referenceBounds))
                            {
                                overlapping++;
                            }
                            else
                            {
                                outside++;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // The user is asked only when at least one reference box was read and none of them
            // meet the new box. For example, 0 overlapping and 3 outside asks, while 1 overlapping
            // and 3 outside does not.
            if (outside > 0 && overlapping == 0)
            {
                ButtonResult? answer = MessageBoxHelper.QueryMessage(
                    MessageCatalog.ExportTitle.ToPlainText(),
                    string.Empty,
                    MessageCatalog.OutsideBoundsQuestion.ToPlainText(),
                    MessageCatalog.CancelExportLabel.ToLabel(),
                    MessageCatalog.ContinueExportLabel.ToLabel());
                // The primary button carries the cancel label, so Primary stops the export with a
                // cancelled result. Any other answer continues.
                if (answer == ButtonResult.Primary)
                {
                    return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.ExportCancelled, false, string.Empty);
                }
            }

            int entryCount = modelIdRegistry.EntryCount();
            // Reaching this entry count only shows a warning. The empty callback means the export
            // continues after the user presses OK.
            if (entryCount >= 16777216)
            {
                MessageBoxButtonSpec okButton = new MessageBoxButtonSpec
                {
                    Text = ResourceStrings.LookupString(-337353867),
                    ButtonType2 = ButtonType2.Primary
                };
                MessageBoxHelper.ShowMessageAlternate(
                    MessageCatalog.ExportTitle.ToPlainText(),
                    MessageCatalog.TooManyObjectsWarning.ToPlainText(),
                    TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon.Warning,
                    () => { },
                    new MessageBoxButtonSpec[] { okButton });
            }

            // The element is built from the exported file name, the registry entry count, the
            // exporter depth and the local box string.
            SizedElement element = new SizedElement(fileName, entryCount, exporter.GetDepth(), 0d, localBox);
            element.IsLinked = true;
            // A package may hold only one linked document. A second linked document throws and
            // names both file paths.
            if (package.Documents.Any(x => x.IsLinked))
            {
                throw new Exception(ResourceStrings.LookupString(-337298572) + package.ProjectIdentifier + ResourceStrings.LookupString(-337298590) + package.Documents.First(x => x.IsLinked).FilePath + ResourceStrings.LookupString(-337298512) + element.FilePath);
            }

            package.Documents.Add(element);
            package.ArchiveFileName = element.FilePath;
            package.ProjectIdentifier = modelFile.GetFileId();
            package.PendingCount = exporter.GetDepth();
            package.PendingName = globalBox;
        }
        return null;
    }

    /// <summary>
    /// Searches for the plan rotation, in steps of 0.1 rad from 0 up to but not including π/2 (16
    /// angles), that gives the smallest footprint. It builds the vertical extent separately, then
    /// writes the box twice: once in local coordinates and once moved by offset, rotation and
    /// origin.
    /// </summary>
    private static void ComputeOrientedBox(List<Point> points, Vector3D offset, double margin, Vector3D origin, double rotation, out string localBox, out string globalBox)
    {
        Vector3D center = default(Vector3D);
        double bestAngle = 0d;
        double bestWidth = double.MaxValue;
        double bestDepth = double.MaxValue;
        for (float angle = 0f; angle < Math.PI / 2; angle += 0.1f)
        {
            // Points are turned by the negative angle, so the box is axis-aligned in the turned
            // frame. X and Z form the plan, and Y is treated as vertical.
            AngleMath turn = AngleMath.FromAngle(-angle);
            Vector2D min = new Vector2D(double.MaxValue, double.MaxValue);
            Vector2D max = new Vector2D(double.MinValue, double.MinValue);
            foreach (Point point in points)
            {
                Vector3D rotated = turn.Apply(new Vector3D(point.X, point.Y, point.Z));
                if (rotated.X < min.X)
                {
                    min.X = rotated.X;
                }
                if (rotated.Z < min.Y)
                {
                    min.Y = rotated.Z;
                }
                if (rotated.X > max.X)
                {
                    max.X = rotated.X;
                }
                if (rotated.Z > max.Y)
                {
                    max.Y = rotated.Z;
                }
            }

            double width = max.X - min.X;
            double depth = max.Y - min.Y;
            // Only a strictly smaller area replaces the best box, so on a tie the smaller angle
            // wins. For example, points spanning 10 by 4 at angle 0 give area 40 and are kept
            // unless another angle gives less than 40.
            if (width * depth < bestWidth * bestDepth)
            {
                bestWidth = width;
                bestDepth = depth;
                bestAngle = angle;
                // The center of the plan box is turned back by the positive angle into the points'
                // own frame. Its vertical value is replaced below.
                center = AngleMath.FromAngle(angle).Apply(new Vector3D((min.X + max.X) / 2d, 0d, (min.Y + max.Y) / 2d));
            }
        }

        double maxY = double.MinValue;
        double minY = double.MaxValue;
        // The vertical extent does not depend on the plan angle, so it is measured once over the
        // raw Y values.
        foreach (Point point in points)
        {
            if (point.Y < minY)
            {
                minY = point.Y;
            }
            if (point.Y > maxY)
            {
                maxY = point.Y;
            }
        }
        center.Y = (maxY + minY) / 2d;

        Vector3D size;
        // The longer plan side always becomes the box X size. When depth is larger, the sizes swap
        // and a quarter turn is added. For example, width 4 and depth 10 at angle 0.3 gives size X
        // 10, Z 4 and angle 0.3 + π/2.
        if (bestWidth >= bestDepth)
        {
            size = new Vector3D(bestWidth, maxY - minY, bestDepth);
        }
        else
        {
            size = new Vector3D(bestDepth, maxY - minY, bestWidth);
            bestAngle += (float)(Math.PI / 2);
        }
        // The margin is added once to each full dimension. RunStep passes 0.5, so 10 by 4 becomes
        // 10.5 by 4.5.
        size += new Vector3D(margin, margin, margin);
        // With no points the search never replaces its start values, so the size is forced to
        // zero.
        if (points.Count == 0)
        {
            size = Vector3D.Zero();
        }

        // The local box holds the center, size and angle in the points' frame, with the angle
        // written using the invariant culture.
        localBox = ResourceStrings.LookupString(-337298531) + center.ToString2(ResourceStrings.LookupString(-337298559)) + ResourceStrings.LookupString(-337298443) + size.ToString2(ResourceStrings.LookupString(-337298559)) + ResourceStrings.LookupString(-337298460) + bestAngle.ToString(ResourceStrings.LookupString(-337298559), CultureInfo.InvariantCulture) + ResourceStrings.LookupString(-337298473);
        bestAngle += rotation;
        // The global center adds the offset, turns the result by the settings rotation, then moves
        // it by the origin. The same rotation is added to the box angle.
        center = origin + AngleMath.FromAngle(rotation).Apply(offset + center);
        globalBox = ResourceStrings.LookupString(-337298531) + center.ToString2(ResourceStrings.LookupString(-337298559)) + ResourceStrings.LookupString(-337298443) + size.ToString2(ResourceStrings.LookupString(-337298559)) + ResourceStrings.LookupString(-337298460) + bestAngle.ToString(ResourceStrings.LookupString(-337298559), CultureInfo.InvariantCulture) + ResourceStrings.LookupString(-337298473);
    }

    public override void CleanupStep(ExportPackage package, BasePointSelector batchData, IfcUploadFile modelFile)
    {
        Logger.LogDebug(ResourceStrings.LookupString(-337331527), null);
        // The report combines the registry and the objects gathered by RunStep, so it reflects
        // only what that step exported.
        FileReference2 report = ReportWriter.Write(model, package.WorkingDirectory, modelIdRegistry, selectObj);
        package.Documents.Add(report);
    }

    /// <summary>
    /// Reads a box element with center, size and angle attributes and returns the axis-aligned box
    /// that encloses the listed rotated corners. Margin is added to both sides of each dimension,
    /// so a margin of 20 adds 40 to each size.
    /// </summary>
    private static BoundingBox ParseBoundingBox(string xml, double margin)
    {
        XElement element = XElement.Parse(xml);
        // The root name is compared in lower case. Any other root throws and includes the XML
        // text.
        if (element.Name.LocalName.ToLower() != ResourceStrings.LookupString(-337298487))
        {
            throw new Exception(ResourceStrings.LookupString(-337298885) + xml);
        }

        Vector3D center = Vector3D.Parse(element.Attribute(ResourceStrings.LookupString(-337332549)).Value);
        Vector3D size = Vector3D.Parse(element.Attribute(ResourceStrings.LookupString(-337332568)).Value) + new Vector3D(margin * 2d, margin * 2d, margin * 2d);
        // The angle is parsed with the invariant culture, matching how ComputeOrientedBox writes
        // it.
        double angle = double.Parse(element.Attribute(ResourceStrings.LookupString(-337330804)).Value, CultureInfo.InvariantCulture);
        AngleMath turn = AngleMath.FromAngle(angle);
        Vector3D[] corners = new Vector3D[]
        {
            new Vector3D(-size.X, -size.Y, -size.Z),
            new Vector3D(-size.X, size.Y, size.Z),
            new Vector3D(size.X, 0d, -size.Z),
            new Vector3D(size.X, 0d, size.Z)
        };
        BoundingBox box = new BoundingBox();
        foreach (Vector3D corner in corners)
        {
            // Each corner is halved, turned by the box angle and moved to the center before it
            // widens the result.
            box.Expand(center + turn.Apply(corner * 0.5));
        }
        return box;
    }

    /// <summary>
    /// Prints one drawing sheet, loads the printed file back, hashes it into reportTitle and, when
    /// it is not empty, exports it and records the upload settings. It returns a failed result only
    /// when printing produced nothing, and null otherwise.
    /// </summary>
    private ExportResult ExportSheet(ExportPackage package, TemplateFile template, WebFileRecord drawingInfo, Drawing drawing, BasePointSelector batchData, ref string reportTitle, DefaultRule exportSettings)
    {
        double rotation = exportSettings.Rotation;
        Vector3D origin = exportSettings.Origin;
        // Combines the settings rotation and origin. CreateUploadSettings uses it to place the
        // sheet origin.
        AngleMath transform = AngleMath.FromAngle(rotation) * AngleMath.FromOffset(origin);
        List<GraphicElement> parts = new List<GraphicElement>();
        ContainerView println_drawing = drawing.GetSheet();
        double? scale = null;
        DrawingPartItem drawingPart = null;
        string drawingName;
        // A drawing without a sheet is never printed, so it reaches the failure below.
        if (println_drawing != null)
        {
            drawingName = BasePointHelper.ComposeText(drawingInfo.Title, drawingInfo.GetSheetNumber(), batchData.GetInfo2().GetItemCount());
            drawingPart = PrintSheet(template, DrawingHandler.Instance, println_drawing, drawingInfo.GetSortOrder(), drawingName, package.WorkingDirectory, out scale, batchData.GetSettings().GetShowGrid(), drawingInfo.GetFileId(), batchData);
        }

        if (drawingPart == null)
        {
            Logger.LogError(ResourceStrings.LookupString(-337298913) + drawing.Name, null);
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.ExportFailed, true, drawingInfo.GetFileId());
        }

        Dictionary<string, string[]> dictAttrAndFilter = new Dictionary<string, string[]>();
        string drawingPath = Path.Combine(package.WorkingDirectory, drawingPart.FilePath);
        // The printed file is loaded with empty attribute filters. Only the first loaded
        // document's entities and layers are used.
        List<DrawingLoader.DrawingDocument> documents = DrawingLoader.LoadDrawing(drawingPath, false, false, true, true, dictAttrAndFilter, false, null);
        List<FormElement> entities = documents[0].Entities;
        List<DrawingLoader.Layer> layers = documents[0].Layers;
        // The hash is taken before the empty check, so reportTitle is set even for an empty
        // drawing.
        reportTitle = ComputeDrawingHash(drawingPath, layers, entities);
        bool isEmpty = IsEmptyDrawing(drawingPart, drawing, println_drawing, entities, drawingInfo);
        if (!isEmpty)
        {
            package.LastError = AllocateFileName(drawingInfo.GetFileId(), package.WorkingDirectory, ResourceStrings.LookupString(-337330527));
            string outputPath = Path.Combine(package.WorkingDirectory, package.LastError);
            ExportOptions options = new ExportOptions();
            // The export uses a zero-sized definition box, centered layout and paper alignment,
            // with the watermark shown.
            options.SetDefinition(new BoundingBox2(Vector2D.Zero(), Vector2D.Zero()));
            options.SetLayout(PivotMode.Center);
            options.SetPaperSize(Alignment2.Center);
            options.SetShowWatermark(true);
            ExportFacade.Export(entities, layers, outputPath, options);
            drawingPart.Tooltip = ResourceStrings.LookupString(-337337785);
            DefaultNameProvider sheetFile = new DefaultNameProvider(package.LastError) { IsLinked = true };
            // As in RunStep, only one linked document is allowed per package. A second one throws.
            if (package.Documents.Any(x => x.IsLinked))
            {
                throw new Exception(ResourceStrings.LookupString(-337298824) + package.ProjectIdentifier + ResourceStrings.LookupString(-337298590) + package.Documents.First(x => x.IsLinked).FilePath + ResourceStrings.LookupString(-337298512) + sheetFile.FilePath);
            }

            package.Documents.Add(sheetFile);
            package.ArchiveFileName = sheetFile.FilePath;
            parts.Add(drawingPart);
            // The styles must be set before CreateUploadSettings, which copies the stroke and font
            // into the settings.
            ApplyStyles(drawingPart, drawing, batchData.DisciplineSet.GetPrimary(), batchData.DisciplineSet.GetSecondary());
            ModelUploadSettings uploadSettings = CreateUploadSettings(drawingPart, drawing, drawingInfo, batchData, transform, origin, rotation);
            package.Metadata = uploadSettings;
            batchData.Bodies.Add(uploadSettings);
        }

        // These values are appended and the parts are added to the documents even for an empty
        // drawing. In that case parts is still empty.
        batchData.Segments.AddRange(batchData.ValuesByName.Values);
        package.Documents.AddRange(parts);
        return null;
    }

    private static DrawingPartItem PrintSheet(TemplateFile template, DrawingHandler driHandler, ContainerView sheet, int? sheetIndex, string drawingName, string folder, out double? scale, bool includeNotes, string fileId, BasePointSelector batchData)
    {
        // The printed file name comes from the shared per-id numbering, so a later export of the
        // same file id reuses its base name.
        string fileName = AllocateFileName(fileId, folder, ResourceStrings.LookupString(-337298839));
        DrawingPartItem drawingPart = CreateDrawingPart(template, driHandler, folder, fileName, sheet, sheetIndex, drawingName, out scale, includeNotes);
        if (drawingPart != null)
        {
            // Alignment runs only when the part was created. A null part goes back to ExportSheet,
            // which reports the failure.
            AlignDrawingPart(drawingPart, driHandler, sheet, batchData);
        }
        return drawingPart;
    }

    /// <summary>
    /// Returns a file name with the given extension for a key. The first call for a key takes the
    /// next counter value, and a name already used in the folder gets a separator and a rising
    /// suffix. For example, key A first gives 1. If that file already exists, the suffix starts at
    /// 0 and rises until a free name is found.
    /// </summary>
    private static string AllocateFileName(string key, string folder, string extension)
    {
        int id;
        if (!dwgPathFirstNameIdPair.TryGetValue(key, out id))
        {
            id = count++;
            dwgPathFirstNameIdPair.Add(key, id);
        }

        string baseName = id.ToString();
        int suffix = 0;
        string name = baseName;
        try
        {
            while (File.Exists(Path.Combine(folder, name + extension)))
            {
                name = baseName + ResourceStrings.LookupString(-337329153) + suffix++;
            }
        }
        catch (Exception e)
        {
            // A failure while probing is only written to the console, and the name reached so far
            // is returned.
            Console.WriteLine(e);
        }
        return name + extension;
    }

    /// <summary>
    /// Builds an MD5 hash over each non-null layer's XML followed by the XML of the entities whose
    /// order equals that layer's index. The result is a hex string. Entities that match no layer do
    /// not affect the hash.
    /// </summary>
    private static string ComputeDrawingHash(string drawingPath, List<DrawingLoader.Layer> layers, List<FormElement> entities)
    {
        // Both the file creation time and one second earlier are formatted with the current
        // culture, so a text showing either value can be recognised.
        DateTime created = File.GetCreationTime(drawingPath);
        string createdText = created.ToString();
        DateTime earlier = created.AddSeconds(-1d);
        string earlierText = earlier.ToString();
        MD5 md5 = MD5.Create();
        foreach (DrawingLoader.Layer layer in layers.Where(l => l != null))
        {
            MemoryStream layerStream = new MemoryStream();
            layer.ToXElement().Save(layerStream);
            byte[] bytes = layerStream.ToArray();
            md5.TransformBlock(bytes, 0, bytes.Length, null, 0);
            foreach (FormElement entity in entities)
            {
                MemoryStream entityStream = new MemoryStream();
                if (entity.Order == layer.Index)
                {
                    XElement xml = entity.ToXml(false, 5);
                    // A path-text value equal to either time string is blanked before hashing, so
                    // that a time stamp printed on the sheet doesn't change the hash between
                    // otherwise equal exports.
                    if (entity is PathText)
                    {
                        if (xml.Attribute(ResourceStrings.LookupString(-337298813)).Value.ToString() == createdText || xml.Attribute(ResourceStrings.LookupString(-337298813)).Value.ToString() == earlierText)
                        {
                            xml.SetAttributeValue(ResourceStrings.LookupString(-337298813), string.Empty);
                        }
                    }
                    xml.Save(entityStream);
                    bytes = entityStream.ToArray();
                    md5.TransformBlock(bytes, 0, bytes.Length, null, 0);
                }
            }
        }
        // The final empty block completes the hash. The hash value is read only after this call.
        md5.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
        return HashHelper2.ToHex(md5.Hash);
    }

    /// <summary>
    /// Treats a drawing as empty when the combined entity extent is narrower than 1e-9. It then
    /// records the drawing under its file id, which makes ExecuteItem return null, and tries to
    /// delete the printed file.
    /// </summary>
    private bool IsEmptyDrawing(DrawingPartItem drawingPart, Drawing drawing, ContainerView sheet, List<FormElement> entities, WebFileRecord drawingInfo)
    {
        BoundingBox2 extent = DrawingLoader.CombineEntities(entities, false, false, null);
        if (extent.Size().X < 1e-9f)
        {
            Logger.LogDebug(ResourceStrings.LookupString(-337298699) + (sheet != null ? ResourceStrings.LookupString(-337298735) : ResourceStrings.LookupString(-337298722)) + ResourceStrings.LookupString(-337372626) + drawing.Name, null);
            requestBatch.Properties[drawingInfo.GetFileId()] = drawing.Name;
            try
            {
                // A failed delete is ignored, so the empty drawing is still reported as empty.
                File.Delete(drawingPart.FilePath);
            }
            catch (Exception)
            {
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the part's stroke from the primary name and its font from the secondary name. A local
    /// name is used as literal text. A prefix, with pattern matches removed, names a drawing
    /// property to read instead.
    /// </summary>
    private static void ApplyStyles(DrawingPartItem drawingPart, Drawing drawing, QualifiedName strokeKey, QualifiedName fontKey)
    {
        if (strokeKey == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(strokeKey.GetLocalName()))
        {
            drawingPart.Stroke = strokeKey.GetLocalName();
        }
        else if (!string.IsNullOrEmpty(strokeKey.GetPrefix()))
        {
            string propertyName = Regex.Replace(strokeKey.GetPrefix(), ResourceStrings.LookupString(-337298747), string.Empty);
            drawingPart.Stroke = BasePointHelper.GetPropertyText(drawing, propertyName);
        }

        // The font is set only when a stroke was found and a secondary name exists.
        if (string.IsNullOrEmpty(drawingPart.Stroke) || fontKey == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(fontKey.GetLocalName()))
        {
            drawingPart.Font = fontKey.GetLocalName();
            return;
        }

        if (!string.IsNullOrEmpty(fontKey.GetPrefix()))
        {
            string propertyName = Regex.Replace(fontKey.GetPrefix(), ResourceStrings.LookupString(-337298747), string.Empty);
            drawingPart.Font = BasePointHelper.GetPropertyText(drawing, propertyName);
        }
    }

    private static ModelUploadSettings CreateUploadSettings(DrawingPartItem drawingPart, Drawing drawing, WebFileRecord drawingInfo, BasePointSelector batchData, AngleMath transform, Vector3D origin, double rotation)
    {
        PlanType planType = PlanType.Sheet;
        AngleMath rotationTransform = AngleMath.FromAngle(rotation);
        // The position gets both rotation and origin, while the axes get only the rotation,
        // because direction vectors must not be moved by the origin.
        Vector3D position = transform.Apply(drawingPart.Origin);
        Vector3D axisX = rotationTransform.Apply(drawingPart.AxisX);
        Vector3D axisY = rotationTransform.Apply(drawingPart.AxisY);
        ModelUploadSettings uploadSettings = new ModelUploadSettings
        {
            Description = drawingInfo.DrawingExternalId,
            Name = drawingPart.Code
        };
        // The weight is the baseline shifted by the origin's Y. It is NaN when the part has no
        // baseline.
        uploadSettings.SetWeight(drawingPart.Baseline.HasValue ? drawingPart.Baseline.Value + origin.Y : double.NaN);
        uploadSettings.Note = null;
        uploadSettings.PrimaryLevel = new Vector3D { X = position.X, Y = position.Y, Z = position.Z };
        uploadSettings.SecondaryLevel = new Vector3D { X = axisX.X, Y = axisX.Y, Z = axisX.Z };
        uploadSettings.TertiaryLevel = new Vector3D { X = axisY.X, Y = axisY.Y, Z = axisY.Z };
        uploadSettings.Code = drawingPart.Stroke;
        uploadSettings.SetRemark(drawingPart.Font);
        uploadSettings.SetRatio(drawingPart.ScaleFactor);
        uploadSettings.SetContext(planType);
        // Enabled only when the part carries a drawing view.
        uploadSettings.SetEnabled(drawingPart.drawingView != null);
        uploadSettings.SetTitle(drawingPart.Title);
        if (batchData.GetSettings().GetShowGrid())
        {
            // The note is filled in only when the grid option is on. Otherwise it stays null.
            uploadSettings.Note = GetDrawingNote(drawing, drawingInfo);
        }
        return uploadSettings;
    }

    public override void CompleteItem(ExportPackage package, BasePointSelector batchData, WebFileRecord drawingInfo)
    {
    }

    public override void FinalizeStep(ExportPackage package, BasePointSelector batchData, IfcUploadFile modelFile, DefaultRule exportSettings)
    {
    }

    public override void PrepareStep(ExportPackage package, BasePointSelector batchData, IfcUploadFile modelFile, DefaultRule exportSettings)
    {
    }

    // A drawing export has one step whatever the key, and no steps for the user to choose.
    public override ExportResult RunKeyedStep(ExportPackage package, BasePointSelector batchData, string key, IfcUploadFile modelFile, DefaultRule exportSettings)
    {
        // Ignores the key and runs the same RunStep with the same arguments.
        return RunStep(package, batchData, modelFile, exportSettings);
    }

    public override List<PluginLabelData> GetStepDefinitions()
    {
        // An empty list, so no steps are offered for selection.
        return new List<PluginLabelData>();
    }
}
