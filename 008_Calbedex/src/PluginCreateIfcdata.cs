/*
 * Converts parsed drawing geometry into drawing items and maps one upload property onto plugin web
 * files. The three nested `DrawingElements` types each keep their geometry in fields and, when
 * asked, add one entity to a caller-supplied item list with the given layer and color.
 * `HatchGenerator` turns its point lists into a single hatch entity, optionally split into groups
 * by bounding box. `StyledLine` fixes its clip outline at construction. `ArcPattern` turns
 * endpoint arc parameters into a center, radii and a start and end angle, which are then sampled
 * or emitted. `BoxPropertyItem` wraps a `CAD_BoxProperty` and reads, writes and validates that
 * property's value on each file.
 */
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;

internal sealed partial class DrawingElements
{
    public sealed partial class HatchGenerator : DrawingElement
    {
        /// <summary>
        /// Adds nothing when `lra` is empty. Otherwise adds exactly one `HatchEntity`, even when
        /// the polygons are split into several groups.
        /// </summary>
        public override void AppendHatches(List<DrawingItem> items, int layer, int color)
        {
            if (lra.Count > 0)
            {
                List<HatchGroup> groups = new List<HatchGroup>();
                // Grouping runs only when `lrc` is set. Without it, `groups` stays empty and every
                // polygon goes to `mbh` in one call.
                if (lrc != null) groups = GroupByBounds(lra);
                // Missing values fall back to 0, and the second argument uses `lrb` when `lrc` is
                // null. For example, `lrb`=2 with `lrc`=null passes 2 and 2.
                HatchEntity hatch = new HatchEntity(lrb ?? 0, lrc ?? lrb ?? 0, lrd ?? 0, color, lrf, false, null);
                // Keeps the entity's own `maz` and `max` unless `lre` is set or `lrg` has entries.
                hatch.maz = lre ?? hatch.maz;
                hatch.max = lrg.Count > 0 ? lrg : hatch.max;
                if (groups.Count > 0)
                {
                    // The second flag reduces to "`lrb` set, or `lrc` unset", and the third is
                    // true only when `lrc` is set. The same flags are used in the ungrouped
                    // branch.
                    for (int k = 0; k < groups.Count; k++) hatch.mbh(groups[k].lrl, (lrb != null) || ((lrb == null) && (lrc == null)), lrc != null);
                }
                else hatch.mbh(lra, (lrb != null) || ((lrb == null) && (lrc == null)), lrc != null);
                items.Add(hatch);
            }
        }
        /// <summary>
        /// Builds one box per point list, then walks the boxes in order. Each box is tested with
        /// `fss` against every existing group box. On a match, the group box takes the new box's
        /// `fsh` and `fsi` corners and the polygon joins that group.
        /// </summary>
        private List<HatchGroup> GroupByBounds(List<List<Point2D>> polygons)
        {
            List<BoundingBox> boxes = new List<BoundingBox>();
            for (int j = 0; j < lra.Count; j++)
            {
                BoundingBox box = new BoundingBox();
                foreach (var pt in lra[j]) box.fsq(pt);
                boxes.Add(box);
            }
            List<HatchGroup> groups = new List<HatchGroup>();
            for (int j = 0; j < boxes.Count; j++)
            {
                bool merged = false;
                for (int k = 0; k < groups.Count; k++)
                {
                    // The loop continues after a match, so every existing group is tested against
                    // this box.
                    if (boxes[j].fss(groups[k].lrm))
                    {
                        merged = true;
                        groups[k].lrm.fsq(boxes[j].fsh);
                        groups[k].lrm.fsq(boxes[j].fsi);
                        groups[k].lrl.Add(polygons[j]);
                    }
                }
                // A box that matched no group starts a new group holding just this polygon.
                if (!merged) groups.Add(new HatchGroup(boxes[j], polygons[j]));
            }
            return groups;
        }
        /// <summary>
        /// Feeds every point of every list in `lra` through `fsq` on a fresh box. With an empty
        /// `lra` the fresh box is returned unchanged.
        /// </summary>
        public BoundingBox MergeToBounds()
        {
            BoundingBox bounds = new BoundingBox();
            foreach (var li in lra) foreach (var v in li) bounds.fsq(v);
            return bounds;
        }
        /// <summary>
        /// Calls `goh` on the outline once, then calls `goe` with that result on each polygon and
        /// collects what `gob` returns, all into one flat list.
        /// </summary>
        private List<List<Point2D>> ClipToOutline(List<List<Point2D>> polygons, List<List<Point2D>> outline)
        {
            // The base offset is 0.002, plus 0.6 times `lrd` when it is set. For example,
            // `lrd`=0.5 gives 0.002 + 0.3 = 0.302.
            var offset = 0.002;
            if (lrd != null) offset = offset + (((double)lrd) * 0.6);
            PolygonClipper outlineClipper = new PolygonClipper(outline).goh(offset, 6, ClipMode.Miter, FillRule.Round);
            List<List<Point2D>> result = new List<List<Point2D>>();
            foreach (var polygon in polygons)
            {
                PolygonClipper polygonClipper = new PolygonClipper(polygon);
                List<List<Point2D>> clipped = outlineClipper.goe(polygonClipper, 0, true, 6).gob();
                result.AddRange(clipped);
            }
            return result;
        }
        /// <summary>
        /// Cohen–Sutherland line clipping against the box from `fsh` to `fsi`, applied to each
        /// consecutive pair of points. A kept segment adds both of its clipped endpoints, so shared
        /// vertices appear twice. A rejected segment adds nothing, and fewer than two points give
        /// an empty list.
        /// </summary>
        private List<Point2D> ClipSegments(List<Point2D> points, BoundingBox bounds)
        {
            double x1;
            double x2;
            // Outcode bits are 1 for left, 2 for right, 4 for below `fsh.Y` and 8 for above
            // `fsi.Y`. A point inside or on the border gets 0.
            Func<double, double, BoundingBox, int> outcode = (x, y, box) =>
            {
                int code = 0;
                if (x < box.fsh.X) code |= 1;
                else if (x > box.fsi.X) code |= 2;
                if (y < box.fsh.Y) code |= 4;
                else if (y > box.fsi.Y) code |= 8;
                return code;
            };
            List<Point2D> result = new List<Point2D>();
            for (int k = 0; k < points.Count - 1; k++)
            {
                Point2D start = points[k];
                Point2D end = points[k + 1];
                x1 = start.X;
                x2 = end.X;
                var y1 = start.Y;
                var y2 = end.Y;
                int code1 = outcode(x1, y1, bounds);
                int code2 = outcode(x2, y2, bounds);
                bool accepted = false;
                while (true)
                {
                    // Both endpoints are inside, so the segment is kept as it now stands.
                    if ((code1 | code2) == 0)
                    {
                        accepted = true;
                        break;
                    }
                    // Both endpoints are outside on the same side, so no part of the segment can
                    // cross the box.
                    if ((code1 & code2) > 0)
                    {
                        break;
                    }
                    var newX = 0d;
                    var newY = 0d;
                    // Moves whichever endpoint is outside, taking the first endpoint when both
                    // are. Y edges are tested before X edges.
                    int codeOut = (code1 > 0) ? code1 : code2;
                    // Division by y2−y1 is only reached when this endpoint lies beyond a Y edge
                    // and the other does not share that side, so the two y values differ here.
                    if ((codeOut & 8) > 0)
                    {
                        newX = x1 + ((x2 - x1) * (bounds.fsi.Y - y1) / (y2 - y1));
                        newY = bounds.fsi.Y;
                    }
                    else if ((codeOut & 4) > 0)
                    {
                        newX = x1 + ((x2 - x1) * (bounds.fsh.Y - y1) / (y2 - y1));
                        newY = bounds.fsh.Y;
                    }
                    else if ((codeOut & 2) > 0)
                    {
                        newY = y1 + ((y2 - y1) * (bounds.fsi.X - x1) / (x2 - x1));
                        newX = bounds.fsi.X;
                    }
                    else if ((codeOut & 1) > 0)
                    {
                        newY = y1 + ((y2 - y1) * ((bounds.fsh.X - x1) / (x2 - x1)));
                        newX = bounds.fsh.X;
                    }
                    // After the moved endpoint gets a new outcode, the loop tests again. Each pass
                    // moves one endpoint onto a box edge.
                    if (codeOut == code1)
                    {
                        x1 = newX;
                        y1 = newY;
                        code1 = outcode(x1, y1, bounds);
                    }
                    else
                    {
                        x2 = newX;
                        y2 = newY;
                        code2 = outcode(x2, y2, bounds);
                    }
                }
                if (accepted)
                {
                    result.Add(new Point2D(x1, y1));
                    result.Add(new Point2D(x2, y2));
                }
            }
            return result;
        }
        internal sealed partial class HatchGroup
        {
            /// <summary>
            /// The group starts with the given box as `lrm` and the single polygon in `lrl`.
            /// </summary>
            public HatchGroup(BoundingBox bounds, List<Point2D> polygon)
            {
                lrl = new List<List<Point2D>>();
                lrm = new BoundingBox();
                lrm = bounds;
                lrl.Add(polygon);
            }
        }
    }
    public sealed partial class StyledLine : DrawingElement
    {
        /// <summary>
        /// Stores every argument in its field. It then derives the clip outline `ltd` from `clip`:
        /// a padded rectangle when `lsb` is set, `lsc` when only that is set, and otherwise an
        /// empty list.
        /// </summary>
        public StyledLine(Point2D origin, float width, float height, float weight, PolylineEntity.PolylineStyle style, int id, string name, bool optionA, bool optionB, bool optionC, string label, avj clip, string description, byte[] data, int dataKind) : base(id)
        {
            lsq = name;
            lsx = optionA;
            lsy = optionB;
            lsz = optionC;
            lsp = label;
            lsr = origin;
            lss = width;
            lst = height;
            lsu = weight;
            lsw = id;
            lsv = style;
            lta = data;
            ltb = dataKind;
            ltc = clip;
            List<List<Point2D>> outline = new List<List<Point2D>>();
            if (clip.lsb != null)
            {
                // Pads the box by 1 unit on every side. For example, `lsb` from (0,0) to (10,5)
                // becomes (-1,-1) to (11,6).
                BoundingBox box = new BoundingBox(new Point2D(clip.lsb.fsh.X - 1d, clip.lsb.fsh.Y - 1d), new Point2D(clip.lsb.fsi.X + 1d, clip.lsb.fsi.Y + 1d));
                outline = new List<List<Point2D>> {new List<Point2D>
                {
                    // A closed ring of five points: the four corners counterclockwise, then the
                    // first corner again.
                    box.fsh,
                    new Point2D(box.fsi.X, box.fsh.Y),
                    box.fsi,
                    new Point2D(box.fsh.X, box.fsi.Y),
                    box.fsh
                }};
            }
            else if (clip.lsc != null) outline = clip.lsc;
            // The outline stays empty when neither `lsb` nor `lsc` is set.
            ltd = new PolylineEntity.PolylineClipData(outline, 0);
        }
        /// <summary>
        /// Creates the polyline with the stored geometry, label, name, layer and color. It then
        /// copies over the three option flags, the weight and the clip data set in the constructor.
        /// </summary>
        public override void AppendStyledLine(List<DrawingItem> items, int layer, int color)
        {
            PolylineEntity line = new PolylineEntity(lsr, lss, lst, lsv, layer, lsp, color, lsq, false, false, false, false, 1f, 0f, 0f, null);
            line.lik = lsx;
            line.lil = lsy;
            line.lim = lsz;
            line.lid = lsu;
            line.lip = ltd;
            items.Add(line);
        }
    }
    private sealed partial class ArcPattern : DrawingElement
    {
        /// <summary>
        /// Converts endpoint arc parameters into a center (`lte`), radii (`ltf`, `ltg`), rotation
        /// (`lth`) and start and end angles (`lti`, `ltj`). Y is negated on the way in and negated
        /// back on the center.
        /// </summary>
        public ArcPattern(Point2D start, Point2D radii, double rotation, bool largeArc, bool sweep, Point2D end, int id) : base(id)
        {
            start.Y *= -1;
            end.Y *= -1;
            lth = rotation;
            ltk = sweep;
            // The vector from `end.sag` goes through `osa` with the negated rotation. Each
            // component is then divided by twice the matching radius.
            var direction = end.sag;
            direction.osa(-lth);
            direction.X = direction.X / (2 * radii.X);
            direction.Y = direction.Y / (2 * radii.Y);
            // Clamping to [-1,1] keeps the components within the range that arc-sine accepts.
            direction.X = Math.Max(-1, Math.Min(1, direction.X));
            direction.Y = Math.Max(-1, Math.Min(1, direction.Y));
            // `halfSpan` is half the angle swept around the center. The small arc spans
            // `angle`±`halfSpan`; the large arc adds π to that span.
            var angle = Math.Atan2(-direction.X, direction.Y);
            var halfSpan = Math.Asin(Math.Min(1, direction.ors()));
            // For example, `angle`=0 and `halfSpan`=π/6 give a small arc from −π/6 to π/6 and a
            // large arc from −5π/6 to 5π/6.
            lti = largeArc ? (angle - Math.PI) + halfSpan : (angle - halfSpan);
            ltj = largeArc ? (angle + Math.PI) - halfSpan : (angle + halfSpan);
            ltf = radii.X;
            ltg = radii.Y;
            var offset = new Point2D(radii.X * Math.Cos(lti), radii.Y * Math.Sin(lti));
            offset.osa(lth);
            // The center is the start point minus the rotated radius vector at the start angle.
            // Its Y is then flipped back to the caller's orientation.
            lte = start - offset;
            lte.Y *= -1;
        }
        /// <summary>
        /// Appends sampled points along the arc in steps of 0.15 radians. The first point is added
        /// only when `started` is false. The final step is clamped to land exactly on the end
        /// angle.
        /// </summary>
        public void AddArcPoints(List<Point2D> points, bool started)
        {
            var angle = lti;
            var endAngle = ltj;
            // Mirrors both angles as π−θ. When `ltk` is set, a full turn is added to the end
            // angle.
            angle = Math.PI - angle;
            endAngle = Math.PI - endAngle;
            if (ltk) endAngle += Math.PI * 2;
            var cosPart = Math.Cos(angle) * ltf;
            var sinPart = Math.Sin(angle) * ltg;
            var cosRotation = Math.Cos(lth);
            var sinRotation = Math.Sin(lth);
            Point2D offset = new Point2D();
            offset.X = -((cosRotation * cosPart) + (sinRotation * sinPart));
            offset.Y = -((cosRotation * sinPart) - (sinRotation * cosPart));
            // The sign of the remaining span gives the walk direction. The loop ends once a step
            // reaches or passes the end.
            var direction = Math.Sign(endAngle - angle);
            var step = 0.15 * direction;
            while (direction == Math.Sign(endAngle - angle))
            {
                if (!started) points.Add(lte + offset);
                started = true;
                angle += step;
                // Example: walking from 0 to 1 rad gives six steps (0.15 to 0.9), then 1.05, which
                // overshoots and is set to 1. That makes 8 points in all when `started` is false.
                if (direction != Math.Sign(endAngle - angle)) angle = endAngle;
                cosPart = Math.Cos(angle) * ltf;
                sinPart = Math.Sin(angle) * ltg;
                offset.X = -(cosRotation * cosPart + sinRotation * sinPart);
                offset.Y = -(cosRotation * sinPart - sinRotation * cosPart);
                points.Add(lte + offset);
            }
        }
        /// <summary>
        /// Emits the arc as a single entity. When `ltk` is set, the start and end angles are
        /// swapped.
        /// </summary>
        public override void EmitArc(List<DrawingItem> items, int layer, int color)
        {
            var startAngle = lti;
            var endAngle = ltj;
            if (ltk)
            {
                startAngle = ltj;
                endAngle = lti;
            }
            items.Add(new ArcEntity(lte, lth, ltf, ltg, startAngle, endAngle, layer, color));
        }
    }
}

internal sealed partial class BoxPropertyItem : PluginPropertyBase
{
    /// <summary>
    /// Priority defaults to 99 and sort order to 100. The other members read from `lvp`.
    /// </summary>
    public BoxPropertyItem(CAD_BoxProperty boxProperty, int priority = 99, int sortOrder = 100)
    {
        lvp = boxProperty;
        lvr = priority;
        lvq = sortOrder;
    }

    public override string GetPropertyName() => lvp.PropertyName;

    public override EntityId GetDefinitionId() => lvp.PropertyDefinitionMasterID;

    public override List<AssetFileType> GetRequiredAssetTypes() => AssetTypeConverter.iuv(lvp.RequiredForAssetTypes);

    public override int GetSortOrder() => lvq;

    public override int GetPriority() => lvr;

    public override bool GetIsNumeric() => IsSimpleType(lvp);

    public override PropertyTypeEnum __n9dbee6902d61e15afb60db42() => lvp.PropertyType;

    public override PluginWeb_Property ToWebProperty() => PluginWeb_Property.From(lvp);

    /// <summary>
    /// If a grain is stored under this property's key and it does not contain "Plugin", editing is
    /// refused. The message names the CAD program and the grain. Otherwise the result follows
    /// `IsEditable`, with a message only when editing is not allowed.
    /// </summary>
    public override bool TryGetEditState(UploadContext context, PluginWeb_File file, out string message)
    {
        string grain;
        var propertyKey = NameFormatter.nwl(GetDefinitionId());
        if (context.kpu().ryk.khj(propertyKey, out grain))
            if (!grain.Contains("Plugin"))
            {
                message = FormatHelper.cpe("Script var gjort for Tekla({0}) men den må ændres med {1}", new object[] { CadProgramFactory.grt().ToString(), grain });
                return false;
            }
        message = lvp.IsEditable ? string.Empty : "Denne property er kun redigerbar i CAD";
        return lvp.IsEditable;
    }

    /// <summary>
    /// Returns true when the file's folder lists this property as required metadata. The list used
    /// is the drawing list for drawing and view files and the model list for model files. A missing
    /// file, box data, folder id, folder list or folder gives false.
    /// </summary>
    public override bool __n94b37bd15533eebacc609616(List<PluginWeb_Folder> folders, PluginWeb_File file)
    {
        EntityId? folderId;
        if ((file == null) || (file.BoxData == null) || ((folderId = file.BoxData.FolderId) == null))
            return false;
        if (folders == null || folders.Count <= 0)
            return false;
        // Only the first folder is used, as the root that `chu` searches for the file's folder id.
        var root = folders[0];
        var folder = FolderFinder.chu(root, folderId.Value);
        if (folder == null)
            return false;
        bool requiredForDrawing = ((file.FileAssetType == AssetFileType.Drawing) || (file.FileAssetType == AssetFileType.View)) && folder.RequiredDrawingMetaData.Contains(GetDefinitionId());
        bool requiredForModel = (file.FileAssetType == AssetFileType.Model) && folder.RequiredModelMetaData.Contains(GetDefinitionId());
        return requiredForDrawing || requiredForModel;
    }

    public override bool IsApplicable(UploadContext context) => true;

    /// <summary>
    /// Fills this property on each file from an external source chosen by the stored grain. Nothing
    /// is done when no grain is stored or the grain is exactly "Plugin" or "CadPlugin".
    /// </summary>
    public override void ApplyFileValues(UploadContext context, List<PluginWeb_File> files)
    {
        string grain;
        var propertyKey = NameFormatter.nwl(GetDefinitionId());
        if (!context.kpu().ryk.khj(propertyKey, out grain)) return;
        if (grain.Equals("Plugin") || grain.Equals("CadPlugin")) return;
        // A registry entry whose value equals the grain means the value is read from each file's
        // own metadata under that entry's key.
        var metadataKey = KeyValueRegistry.ona().Find(entry => entry.Value == grain)?.Key;
        var values = new Dictionary<string, string>();
        // With no matching registry entry, values come from `lal`, looked up by each file's
        // `NativeFileGuid`.
        if (metadataKey == null)
        {
            Logger.fvv("Undersøger filer med property: " + propertyKey + ", med Grain: " + grain, null);
            values = context.kpw().lal(grain);
        }
        foreach (var file in files)
        {
            var property = bxa(file);
            if (property == null) continue;
            string value;
            // When the registry path is used, `values` stays empty, so every file goes to
            // `MetadataReader`. On the other path, a file missing from the dictionary gets an
            // empty string.
            if (!values.TryGetValue(file.NativeFileGuid, out value) && (metadataKey != null))
                value = MetadataReader.gsp(file, metadataKey.Value);
            SetPropertyValue(property, value ?? string.Empty);
        }
    }

    /// <summary>
    /// Writes the value whenever the file's property exists. It never changes `message`.
    /// </summary>
    protected override bool ApplyManualValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string message)
    {
        if (property != null)
        {
            SetPropertyValue(property, value);
            return true;
        }
        return false;
    }

    public override List<CustomPropertyId> GetCustomPropertyIds() => new List<CustomPropertyId>() { CustomPropertyId.BoxFolderPropertyConfig };

    /// <summary>
    /// Reacts only when the other property has the definition id −996. It then recomputes
    /// `IsRequired` from the context's folder list, and a null context gives false.
    /// </summary>
    protected override void UpdateRequiredFlag(UploadContext context, PluginPropertyBase other, PluginWeb_File file, object value)
    {
        if (other is null) return;
        if ((long)other.GetDefinitionId() == -996)
        {
            var property = bxa(file);
            if (property != null) property.IsRequired = __n94b37bd15533eebacc609616(context?.kpu()?.odz(), file);
        }
    }

    /// <summary>
    /// Writes the value according to the declared property type. Any exception is logged rather
    /// than thrown.
    /// </summary>
    private void SetPropertyValue(PluginWeb_Property property, object value)
    {
        try
        {
            var type = lvp.PropertyType;
            switch (type)
            {
                case PropertyTypeEnum.Date:
                    // A non-empty string is parsed into a date. Any other value becomes the date
                    // only if it already is one, and is null otherwise. `TextValue` is updated
                    // only when a date results.
                    property.DateTimeValue = value is string text && text.Length > 0 ? Convert.ToDateTime(text) : value as DateTime?;
                    if (property.DateTimeValue != null)
                    {
                        var date = property.DateTimeValue.Value;
                        property.TextValue = date.ToLongDateString();
                    }
                    break;
                case PropertyTypeEnum.Text:
                    property.TextValue = Convert.ToString(value);
                    break;
                case PropertyTypeEnum.Enum:
                    // Without dropdown entries, nothing is written and only a warning is logged.
                    if (property?.DropdownValue?.Entries == null)
                    {
                        Logger.fvw("Dropdown er ikke udfyldt korrekt for " + property?.PropertyName + ", vil ikke blive sat!", null);
                        break;
                    }
                    var key = Convert.ToString(value);
                    // An unknown key selects nothing and clears `TextValue`.
                    property.DropdownValue.SelectedEntry = property.DropdownValue.Entries.Find(entry => entry.Key == key);
                    property.TextValue = property.DropdownValue.SelectedEntry != null ? property.DropdownValue.SelectedEntry.DisplayValue : string.Empty;
                    break;
                // Integer, Long, Float and Boolean values are not written here. They are only
                // logged.
                default:
                    Logger.fvx(string.Format("Property type ikke understøttet, værdi har typen: {0}", lvp.PropertyType), null);
                    break;
            }
        }
        catch (Exception ex)
        {
            // For example, a string that is not a date throws inside `Convert.ToDateTime` and ends
            // here, leaving the property unchanged.
            Logger.fvy(string.Format("Kunne ikke skrive værdi {0} på property: {1}, med propertytypen: {2}", value, property?.PropertyName, property?.PropertyType), ex);
        }
    }

    /// <summary>
    /// Reads the stored value back as text. A missing property gives an empty string, while a Date
    /// or Enum with no value gives null.
    /// </summary>
    public override string __ne234ddceedc9be8e8db1babf(PluginWeb_File file)
    {
        PluginWeb_Property property = bxa(file);
        if (property == null) return string.Empty;
        var type = lvp.PropertyType;
        switch (type)
        {
            case PropertyTypeEnum.Text:
                return property.TextValue;
            case PropertyTypeEnum.Date:
                {
                    var date = property.DateTimeValue;
                    if (date == null) { return null; }
                    return date.ToString();
                }
            case PropertyTypeEnum.Enum:
                {
                    var entry = property.DropdownValue.SelectedEntry;
                    if (entry == null) { return null; }
                    return entry.ToString();
                }
            default:
                {
                    Logger.fvx(string.Format("Property type ikke understøttet, værdi har typen: {0}", lvp.PropertyType), null);
                    return string.Empty;
                }
        }
    }

    public override bool IsAvailable(UploadContext context, List<PluginWeb_File> files) => true;

    /// <summary>
    /// `GetIsNumeric` is true for Integer, Long, Float, Boolean, Date and Text. Enum and every
    /// other type give false.
    /// </summary>
    private bool IsSimpleType(CAD_BoxProperty property)
    {
        switch (property.PropertyType)
        {
            case PropertyTypeEnum.Integer:
            case PropertyTypeEnum.Long:
            case PropertyTypeEnum.Float:
            case PropertyTypeEnum.Boolean:
            case PropertyTypeEnum.Date:
            case PropertyTypeEnum.Text:
                return true;
            default:
                return false;
        }
    }
}
