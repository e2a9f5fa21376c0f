/*
 * Loads a font from bytes through SharpFont and FreeType and turns its metrics, kerning and glyph
 * outlines into double values. FontFaceLoader builds a face only from a non-empty buffer, and it
 * finds no font by name. FontFace sets a 1024-point character size at 72 dpi and divides metrics
 * by 1024, so a raw advance of 512 comes back as 0.5. LoadGlyph copies each glyph's outline into a
 * per-index cache, which ReadEntry, ReadGroups and the TryRead checks then read. ReadGroups turns
 * each cached contour into a polyline through ExpandContour and the Bezier samplers. Reset
 * disposes the face and should be the last call.
 */
using SharpFont;
using SharpFont.TrueType;
using System.Collections.Generic;
using System.Linq;

internal sealed class FontFaceLoader : FontLoader
{
    public FontFaceLoader()
        : base(null, null)
    {
    }

    public override IBinaryReader LoadFace(byte[] buffer, FontLoadFlags type)
    {
        // A null or empty buffer yields null instead of a face.
        if (buffer != null && buffer.Length != 0)
        {
            return new FontFace(FreeTypeLibrary, 72u, buffer, type);
        }

        return null;
    }

    public override IBinaryReader LoadFaceByName(string src, bool bold, bool italic)
    {
        // This loader reads only the fonts embedded in a drawing: no installed font is available by name.
        return null;
    }

    public override bool IsAvailable()
    {
        return false;
    }
}

internal sealed class FontFace : IBinaryReader
{
    /// <summary>
    /// Both caches are keyed by glyph index and hold raw unscaled values; the division by 1024
    /// happens on each read.
    /// </summary>
    private readonly Dictionary<uint, double> glyphAdvances = new Dictionary<uint, double>();
    private readonly Dictionary<uint, GlyphData> glyphDatas = new Dictionary<uint, GlyphData>();
    private SharpFont.Face face;
    /// <summary>
    /// Set to 1.0, so the divisor 1024 * fontScalingFactor used throughout is 1024.
    /// </summary>
    private double fontScalingFactor;
    private bool shouldCalcUnion;
    public bool ignoreKerning;

    public FontFace(Library library, uint resolution, byte[] data, FontLoadFlags type)
    {
        face = new SharpFont.Face(library, data, 0);
        fontScalingFactor = 1.0;
        if (face.IsScalable)
        {
            // This sets the same 1024-point size on both axes; at the 72 dpi that FontFaceLoader
            // passes, one point is one pixel.
            face.SetCharSize((Fixed26Dot6)(1024.0 * fontScalingFactor), (Fixed26Dot6)(1024.0 * fontScalingFactor), resolution, resolution);
        }
        else
        {
            throw new FontException("Font " + face.FamilyName + " is not scalable, only scalable fonts are supported");
        }
        // Shear in 16.16 fixed point, with 0x10000 as 1.0 and xy = 21845 (a third), so x' = x +
        // y/3: a point 900 units high moves 300 to the right.
        if ((type & FontLoadFlags.Italic) == FontLoadFlags.Italic)
        {
            var italicMultiplier = 1d / 3d;
            var italicMatrix = new FTMatrix(0x10000, (int)((0x10000 * italicMultiplier)), 0, 0x10000);
            face.SetTransform(italicMatrix);
        }
        // The Filled flag makes ReadGroups merge the contours of each glyph.
        shouldCalcUnion = (type & FontLoadFlags.Filled) != 0;
    }

    /// <summary>
    /// Compared with squared distances, so points closer than 0.001 (the square root of 1e-6) count
    /// as equal.
    /// </summary>
    protected static double KerningEpsilon = 0.000001d;

    public void Reset()
    {
        // The disposed check makes a second Reset do nothing.
        if (!face.IsDisposed)
        {
            face.Dispose();
        }
    }

    public bool ReadBool()
    {
        return (face.StyleFlags & StyleFlags.Italic) != 0;
    }

    public bool ReadFlag()
    {
        return (face.StyleFlags & StyleFlags.Bold) != 0;
    }

    public int GetFaceIndex()
    {
        return face.FaceIndex;
    }

    /// <summary>
    /// An index at or past the charmap count is ignored and the current charmap stays.
    /// </summary>
    public void SelectCharmap(int index)
    {
        if (face.CharmapsCount > index)
        {
            face.SetCharmap(face.CharMaps[index]);
        }
    }

    public int GetCharmapCount()
    {
        return face.CharmapsCount;
    }

    public bool HasUnicodeCharmap()
    {
        uint gleph;
        // The first mapped code must have bits in 0xF000: 0xF020 passes, 0x0020 fails; a Microsoft
        // symbol-encoded charmap must also exist, and null CharMaps gives false.
        var hasCharMap = (face.GetFirstChar(out gleph) & 0xF000U) != 0u;
        return hasCharMap && (
            face.CharMaps?.Any(charMap =>
                charMap.PlatformId == PlatformId.Microsoft &&
                charMap.Encoding == SharpFont.Encoding.MicrosoftSymbol) ?? false);
    }

    public double ReadDouble()
    {
        // Line height in em units, e.g. a height of 1200 becomes 1.171875.
        return face.Size.Metrics.Height.ToDouble() / (1024.0 * fontScalingFactor);
    }

    /// <summary>
    /// The box spans from the origin to (advance, size-wide ascender), not to the outline's own
    /// extent; an advance of 600 and an ascender of 900 give (0,0)-(0.5859375, 0.87890625).
    /// </summary>
    public BoundingBox2 ReadEntry(uint glyph)
    {
        double ymin;
        double ymax, xmin, xmax;
        LoadGlyph(glyph, out GlyphData glyphData);
        var result = new BoundingBox2();
        ymin = 0.0;
        ymax = glyphData.Ascender;
        xmin = 0.0;
        xmax = glyphData.HorizontalAdvance;
        var minCorner = new Vector2D(xmin, ymin) / (1024.0 * fontScalingFactor);
        var maxCorner = new Vector2D(xmax, ymax) / (1024.0 * fontScalingFactor);
        result.Include(minCorner);
        result.Include(maxCorner);
        return result;
    }

    public double ReadDoubleAt(uint glyph)
    {
        if (!glyphAdvances.TryGetValue(glyph, out var advance))
        {
            advance = face.GetAdvance(glyph, LoadFlags.Default).ToDouble();
            glyphAdvances[glyph] = advance;
        }
        return advance / (1024.0 * fontScalingFactor);
    }

    public ComparisonOp ReadRecord()
    {
        return ComparisonOp.NonZero;
    }

    protected void LoadChar(char glyphCharIndex)
    {
        face.LoadChar(glyphCharIndex, LoadFlags.Default, LoadTarget.Normal);
    }

    /// <summary>
    /// FreeType reuses one glyph slot for every load, so contours, points and tags are copied
    /// before the next load can overwrite them.
    /// </summary>
    protected bool LoadGlyph(uint glyph, out GlyphData data)
    {
        if (!glyphDatas.TryGetValue(glyph, out data))
        {
            face.LoadGlyph(glyph, LoadFlags.Default, LoadTarget.Normal);
            data = new GlyphData
            {
                Ascender = (double)face.Size.Metrics.Ascender,
                HorizontalAdvance = (double)face.Glyph.Metrics.HorizontalAdvance,
                ContourEnds = face.Glyph.Outline.Contours?.Clone() as short[],
                Points = face.Glyph.Outline.Points?.Select(it => new FTVector
                {
                    X = it.X,
                    Y = it.Y
                }).ToArray(),
                Tags = face.Glyph.Outline.Tags?.Clone() as byte[]
            };
            glyphDatas[glyph] = data;
        }
        // Succeeds when the glyph has contours or a positive advance, so an outline-free space
        // with width still counts as loaded.
        return data.ContourEnds != null || ReadDoubleAt(glyph) > 0d;
    }

    public void ReadInto(uint glyph, int[] values)
    {
    }

    public uint Skip(uint glyph)
    {
        return face.GetCidFromGlyphIndex(glyph);
    }

    /// <summary>
    /// Yields '\0' when the font has no glyph names, otherwise the first char of the glyph's name.
    /// </summary>
    public char ReadChar(uint glyph)
    {
        if (!face.HasGlyphNames)
        {
            return '\0';
        }

        return face.GetGlyphName(glyph, 65536)[0];
    }

    public uint GetCharIndex(char ch)
    {
        return face.GetCharIndex(ch);
    }

    /// <summary>
    /// Horizontal kerning between two glyph indices, e.g. -40 becomes -0.0390625.
    /// </summary>
    public double ReadRange(uint left, uint right)
    {
        return face.GetKerning(left, right, KerningMode.Default).X.ToDouble() / (1024.0 * fontScalingFactor);
    }

    public double ReadValueAt(uint glyph)
    {
        // This load skips the glyph cache and overwrites the shared slot.
        face.LoadGlyph(glyph, LoadFlags.Default, LoadTarget.Normal);
        // Height minus the top bearing is how far the glyph reaches below the baseline: height 700
        // and bearing 500 give 200/1024, about 0.195.
        return (double)(face.Glyph.Metrics.Height - face.Glyph.Metrics.HorizontalBearingY) / (1024.0 * fontScalingFactor);
    }

    private PositionTag GetPositionTag(byte flags)
    {
        // FreeType's low two tag bits: 0 marks a quadratic control, 2 a cubic control, and 1 or 3
        // an on-curve point.
        var pathTag = flags & 3;
        if (pathTag == 0)
        {
            return PositionTag.Control;
        }

        if (pathTag == 2)
        {
            return PositionTag.Cubic;
        }

        return PositionTag.Point;
    }


    protected List<Vector2D> ExpandContour(FTVector[] points, byte[] flags, int firstContourEndpoint, int lastContourEndpoint)
    {
        // Quadratic curves give 4 inner samples and cubic curves give 9, per the samplers'
        // exclusive loops.
        var quadraticSplit = 5;
        var cubicSplit = 10;
        var geometry = new List<Vector2D>();
        // A contour that starts with a control needs an on-curve start: the last point if it is on
        // the curve, else the implied midpoint of the last and first controls.
        if (GetPositionTag(flags[firstContourEndpoint]) == PositionTag.Control)
        {
            if (GetPositionTag(flags[lastContourEndpoint]) == PositionTag.Point)
            {
                geometry.Add(points[lastContourEndpoint].ToVectorD());
            }
            else
            {
                geometry.Add((points[lastContourEndpoint].ToVectorD() + points[firstContourEndpoint].ToVectorD()) * 0.5);
            }
        }
        for (var i = firstContourEndpoint; i <= lastContourEndpoint; i++)
        {
            var pointPositionTag = GetPositionTag(flags[i]);
            switch (pointPositionTag)
            {
                // The last point is left out here when it was already added as the start.
                case PositionTag.Point when !(i >= lastContourEndpoint && GetPositionTag(flags[firstContourEndpoint]) == PositionTag.Control):
                    geometry.Add(points[i].ToVectorD());
                    break;

                case PositionTag.Control:
                    {
                        var nextIndexTest = i == lastContourEndpoint ? firstContourEndpoint : i + 1;
                        // Two controls in a row imply an on-curve midpoint: controls at (0,0) and
                        // (10,0) give (5,0), which ends one curve and starts the next.
                        while (i < lastContourEndpoint && GetPositionTag(flags[nextIndexTest]) == PositionTag.Control)
                        {
                            var pStart = (points[nextIndexTest].ToVectorD() + points[i].ToVectorD()) * 0.5;
                            geometry.AddRange(QuadraticBezier(geometry.Last(), pStart, points[i].ToVectorD(), quadraticSplit));
                            geometry.Add(pStart);
                            i++;
                            nextIndexTest = i == lastContourEndpoint ? firstContourEndpoint : i + 1;
                        }
                        // A final control closes the contour, either to the first point or, if the
                        // contour began with a control, back to the start point computed above.
                        if (i < lastContourEndpoint || GetPositionTag(flags[firstContourEndpoint]) == PositionTag.Point)
                        {
                            geometry.AddRange(QuadraticBezier(geometry.Last(), points[nextIndexTest].ToVectorD(), points[i].ToVectorD(), quadraticSplit));
                        }
                        else
                        {
                            geometry.AddRange(QuadraticBezier(geometry.Last(), geometry.First(), points[lastContourEndpoint].ToVectorD(), quadraticSplit));
                        }
                        break;
                    }
                case PositionTag.Cubic:
                    // Controls sit at i and i+1; the end point is i+2, or the first point when i+1
                    // is the contour's last.
                    var cubicIndexTest1 = i + 1 == lastContourEndpoint ? firstContourEndpoint : i + 2;
                    geometry.AddRange(CubicBezier(geometry.Last(), points[cubicIndexTest1].ToVectorD(), points[i].ToVectorD(), points[i + 1].ToVectorD(), cubicSplit));
                    // The second cubic control is already used, so it is skipped.
                    i++;
                    break;

                // Reached only by the last on-curve point that was excluded above.
                default:
                    continue;
            }
        }
        return geometry;
    }

    public List<List<Vector2D>> ReadGroups(uint glyph)
    {
        LoadGlyph(glyph, out var glyphData);

        var controlPath = new List<List<Vector2D>>();
        // A glyph with no contours or one point yields an empty list.
        if (glyphData.ContourEnds != null)
        {
            if (glyphData.Points.Length <= 1)
            {
                return controlPath;
            }
            var firstContourPointsIndex = 0;
            // Contour j runs from the previous end + 1 to ContourEnds[j] inclusive; ends {3, 9}
            // give points 0-3 and 4-9.
            for (var j = 0; j < glyphData.ContourEnds.Length; j++)
            {
                var contourPath = ExpandContour(glyphData.Points, glyphData.Tags, firstContourPointsIndex, glyphData.ContourEnds[j]);
                contourPath = contourPath.Select(ScaleDown).ToList();
                var cleanedPath = RemoveDuplicatePoints(contourPath);
                controlPath.Add(cleanedPath);
                firstContourPointsIndex = glyphData.ContourEnds[j] + 1;
            }

            if (shouldCalcUnion)
            {
                // The paths are intersected with themselves, offset by 0.01 with miter joins under
                // the even-odd rule, and replace the per-contour list.
                var mapper = new PatternMapper(controlPath);
                controlPath = mapper.Intersect(mapper, 0, false, 8)
                    .Offset(0.01, 8, MatchMode.Miter, FillRule.EvenOdd)
                    .ToPaths();
            }
        }
       
        return controlPath;
    }

    protected List<Vector2D> RemoveDuplicatePoints(List<Vector2D> points)
    {
        // Each point is compared with its original predecessor, not with the last point kept:
        // (0,0),(0.0005,0),(1,0),(0,0) becomes (0,0),(1,0), since the trailing copy of the start
        // is also dropped.
        var clonedPoints = new List<Vector2D>();
        if (points.Count > 0)
        {
            clonedPoints.Add(points[0]);
            for (var i = 1; i < points.Count; i++)
            {
                if (points[i].DistanceSquaredTo(points[i - 1]) > KerningEpsilon)
                {
                    clonedPoints.Add(points[i]);
                }
            }
            while (clonedPoints.Count > 1 && clonedPoints.Last().DistanceSquaredTo(clonedPoints[0]) <= KerningEpsilon)
            {
                clonedPoints.RemoveAt(clonedPoints.Count - 1);
            }
        }
        return clonedPoints;
    }

    /// <summary>
    /// Fails at the first glyph that won't load, leaving that glyph's error. Glyph indices are
    /// checked directly, index 0 included; text is split on '\n', blank lines are skipped, and any
    /// '\r' left in a line is looked up too.
    /// </summary>
    public bool TryRead(PathText glyphRun, bool suppressError, out string error)
    {
        error = string.Empty;
        if (glyphRun.UsesCharIndices)
        {
            for (var j = 0; j < glyphRun.CharIndices.Count; j++)
            {
                var index = (uint)glyphRun.CharIndices[j];
                if (!GetGlyph(index, glyphRun.UsesCharIndices, out error, suppressError))
                {
                    return false;
                }
            }
            return true;
        }

        var textLines = glyphRun.Text.Split('\n');
        foreach (var line in textLines)
        {
            if (line.Trim() == string.Empty)
            {
                continue;
            }
            for (var i = 0; i < line.Length; i++)
            {
                var ch = line[i];
                var index = GetCharIndex(ch);
                if (!GetGlyph(index, glyphRun.UsesCharIndices, out error, suppressError))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Same as TryRead's text path, but errors are never suppressed.
    /// </summary>
    public bool TryReadByName(string text, out string error)
    {
        error = string.Empty;
        var textLines = text.Split('\n');
        foreach (var line in textLines)
        {
            if (line.Trim() == string.Empty)
            {
                continue;
            }
            for (var i = 0; i < line.Length; i++)
            {
                var ch = line[i];
                var index = GetCharIndex(ch);
                if (!GetGlyph(index, false, out error, false))
                {
                    return false;
                }
            }
        }
        return true;
    }

    private bool GetGlyph(uint index, bool hasIndex, out string error, bool suppressError)
    {
        var result = false;
        error = string.Empty;
        // A char missing from the font maps to index 0, which fails with an empty error.
        if (!hasIndex && index == 0)
        {
            return false;
        }

        try
        {
            result = LoadGlyph(index, out var _);
        }
        catch (FreeTypeException exception)
        {
            // ExecutionTooLong fails silently; other FreeType errors set a message unless
            // suppressed, and any other exception propagates.
            if (exception.Error != Error.ExecutionTooLong)
            {
                if (!suppressError)
                {
                    error = "There was a problem parsing the glyph: " + exception.Message;
                }
            }
            result = false;
        }

        return result;
    }

    private Vector2D ScaleDown(Vector2D point)
    {
        // With a factor of 1.0, points come back unchanged.
        return new Vector2D(point.X / fontScalingFactor, point.Y / fontScalingFactor);
    }

    /// <summary>
    /// pB is the end point and pC the control; only t = 1/n to (n-1)/n are sampled, e.g. 0.2 to 0.8
    /// for n = 5, because the callers add the end points themselves.
    /// </summary>
    protected List<Vector2D> QuadraticBezier(Vector2D pA, Vector2D pB, Vector2D pC, int pointDistribution)
    {
        var list = new List<Vector2D>();
        for (var i = 1; i < pointDistribution; i++)
        {
            var t = i / (double)pointDistribution;
            Vector2D tmp = pA * (1 - t) * (1 - t) +
                           pC * 2d * (1 - t) * t +
                           pB * t * t;
            list.Add(tmp);
        }
        return list;
    }

    /// <summary>
    /// pA is the start and pB the end, with controls pC then pD; n = 10 samples t = 0.1 to 0.9.
    /// </summary>
    protected List<Vector2D> CubicBezier(Vector2D pA, Vector2D pB, Vector2D pC, Vector2D pD, int pointDistribution)
    {
        var list = new List<Vector2D>();
        for (var i = 1; i < pointDistribution; i++)
        {
            var t = i / (double)pointDistribution;
            Vector2D tmp = pA * (1 - t) * (1 - t) * (1 - t) +
                           pC * 3d * (1 - t) * (1 - t) * t +
                           pD * 3d * (1 - t) * t * t +
                           pB * t * t * t;
            list.Add(tmp);
        }

        return list;
    }

    private enum PositionTag
    {
        Point,
        Control,
        Cubic
    }

    /// <summary>
    /// Ascender holds the size-wide value, so it is the same for every glyph.
    /// </summary>
    protected sealed class GlyphData
    {
        public double Ascender;
        public double HorizontalAdvance;
        public short[] ContourEnds;
        public FTVector[] Points;
        public byte[] Tags;
    }
}
