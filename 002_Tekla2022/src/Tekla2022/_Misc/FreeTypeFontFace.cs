/*
 * Reads glyph shapes and metrics from an in-memory font through SharpFont, and turns each glyph's
 * outline into closed polylines of 2D points. The constructor loads the face, sets a 1024
 * character size and an optional oblique shear. After that, metric queries divide FreeType values
 * by 1024 * scale, so results come out relative to that size. Each glyph's outline is copied into
 * a cache once per index. GetContours expands it through CreateContourCurves into sampled Bezier
 * segments, then unscales, deduplicates and optionally smooths it. The TryGetName overloads check
 * that each character of a text can be loaded and stop at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharpFont;
using SharpFont.TrueType;

/// <summary>
/// Font glyph reader which uses SharpFont for querying the glyph's shape.
/// </summary>
internal sealed partial class FreeTypeFontFace : IStreamReader
{
    /// <summary>
    /// Squared distance below which neighbouring glyph points are treated as the same point.
    /// </summary>
    protected static double FlatnessTolerance = 1e-06;
    /// <summary>
    /// The single FreeType face that every query runs against; each LoadGlyph or LoadChar
    /// overwrites its glyph slot, so any data needed later must be copied out.
    /// </summary>
    private Face          face;

    /// <summary>
    /// Multiplier on the 1024 base size: metric results are divided by 1024 * scale, and contour
    /// points by scale alone.
    /// </summary>
    private double scale;

    /// <summary>
    /// Set from ConvertOptions.Smooth; when true, GetContours runs the smoothing chain on its
    /// result.
    /// </summary>
    private bool smoothContours;

    public bool IsEnabled;

    /// <summary>
    /// Raw FreeType advances per character code, stored before the 1024 * scale division, so that
    /// division happens on every read.
    /// </summary>
    private readonly Dictionary<uint, double> advanceCache = new Dictionary<uint, double>();

    /// <summary>
    /// Copied outline snapshots keyed by the code passed to LoadGlyphData, so each code is loaded
    /// from FreeType at most once.
    /// </summary>
    private readonly Dictionary<uint, GlyphData> glyphCache = new Dictionary<uint, GlyphData>();

    /// <summary>
    /// Try to load the given font.
    /// <para> The font needs to be scalable, otherwise an exception is thrown.</para>
    /// </summary>
    /// <param name="lib">      The FreeType library. </param>
    /// <param name="fontSize"> Resolution used when setting the character size. </param>
    /// <param name="data">     Font data. </param>
    /// <param name="gr">       Font glyph reading flags (from <see cref="ConvertOptions" />).</param>
    public FreeTypeFontFace(Library lib, uint fontSize, byte[] data, ConvertOptions gr)
    {
        // Face index 0 is the first face in the data; a non-scalable face is rejected below before
        // any other setup.
        face = new Face(lib, data, 0);
        scale = 1.0;
        if (face.IsScalable)
        {
            // Width and height are 1024 * scale in 26.6 units at fontSize resolution; later
            // metrics divide by the same 1024 * scale, so an advance of 512 is returned as 0.5.
            face.SetCharSize((Fixed26Dot6)(1024.0 * scale), (Fixed26Dot6)(1024.0 * scale), fontSize, fontSize);
        }
        else
        {
            throw new ConversionException(StringPool.GetString(744474262) + face.FamilyName + StringPool.GetString(744474250));
        }

        if ((gr & ConvertOptions.Oblique) != 0)
        {
            double num     = 1.0 / 3;
            // 16.16 fixed-point matrix with xx and yy at 1.0 and xy at 21845 (a third of 65536),
            // so each point moves right by a third of its height, giving a slant.
            FTMatrix matrix = new FTMatrix(65536, (int)(65536.0 * num), 0, 65536);
            face.SetTransform(matrix);
        }

        smoothContours = (gr & ConvertOptions.Smooth) != 0;
    }

    /// <inheritdoc />
    public void Flush()
    {
        // Guards against disposing the face twice when Flush is called more than once.
        if (!face.IsDisposed)
        {
            face.Dispose();
        }
    }

    /// <inheritdoc />
    public bool IsItalic()
    {
        return (face.StyleFlags & StyleFlags.Italic) != StyleFlags.None;
    }

    /// <inheritdoc />
    public bool IsValid()
    {
        return (face.StyleFlags & StyleFlags.Bold) != StyleFlags.None;
    }

    public int GetFaceIndex()
    {
        return face.FaceIndex;
    }

    public void SelectCharmap(int cmapIndex)
    {
        // An index at or beyond the charmap count is ignored, and the current charmap stays
        // active.
        if (face.CharmapsCount > cmapIndex)
        {
            face.SetCharmap(face.CharMaps[cmapIndex]);
        }
    }

    public int GetCharmapCount()
    {
        return face.CharmapsCount;
    }

    public bool HasUnicodeCharmap()
    {
        uint glyphIdx;
        // GetFirstChar gives the first character code of the active charmap; this flag is true
        // when that code has any bit of the 61440 mask set.
        bool isVertical = (face.GetFirstChar(out glyphIdx) & 61440U) != 0;
        bool isUnicode;
        if (face.CharMaps != null)
        {
            CharMap[] charMaps = face.CharMaps;
            // True when any charmap is on the Microsoft platform with the Microsoft symbol
            // encoding.
            isUnicode = charMaps.Any(cmap => cmap.PlatformId == PlatformId.Microsoft && cmap.Encoding == Encoding.MicrosoftSymbol);
        }
        else
        {
            isUnicode = false;
        }

        // Both conditions must hold, so a face without charmaps returns false.
        return isUnicode && isVertical;
    }

    /// <inheritdoc />
    public double GetLength()
    {
        return face.Size.Metrics.Height.ToDouble() / (1024.0 * scale);
    }

    /// <inheritdoc />
    public BoundingBox3 GetRecordAt(uint glyphIndex)
    {
        // Only the cached advance and ascender are used here; the outline itself is ignored.
        LoadGlyphData(glyphIndex, out var glyphContour);
        BoundingBox3 bounds = new BoundingBox3();
        double minX = 0.0;
        double minY = 0.0;
        double maxX = glyphContour.HorizontalAdvance;
        double maxY = glyphContour.Ascender;
        // The box runs from the origin to (advance, ascender). With advance 600 and ascender 800
        // at scale 1, it spans (0, 0) to about (0.586, 0.781).
        Point2D min = new Point2D(minX, minY) / (1024.0 * scale);
        Point2D max = new Point2D(maxX, maxY) / (1024.0 * scale);
        bounds.Extend(min);
        bounds.Extend(max);
        return bounds;
    }

    /// <inheritdoc />
    public double GetValueAt(uint charCode)
    {
        double value;
        // A cache hit skips the FreeType call but is still divided before being returned.
        if (!advanceCache.TryGetValue(charCode, out value))
        {
            value                 = face.GetAdvance(charCode, LoadFlags.Default).ToDouble();
            advanceCache[charCode] = value;
        }
        return value / (1024.0 * scale);
    }

    /// <inheritdoc />
    public ComparisonKind GetHeader()
    {
        return ComparisonKind.Outline;
    }

    /// <summary>
    /// Load a single character symbol into the face.
    /// </summary>
    /// <param name="charCode"> The character to load. </param>
    protected void LoadChar(char charCode)
    {
        face.LoadChar(charCode, LoadFlags.Default, LoadTarget.Normal);
    }

    /// <summary>
    /// Load a single glyph symbol into the face.
    /// <para>If glyph is empty and never rendered before, glyph will be loaded.
    /// If glyph is not empty, return cached value.</para>
    /// </summary>
    /// <param name="charCode">         The pointer of the character glyph to load from current face. </param>
    /// <param name="glyphContourData"> The glyph contour data of current load character. </param>
    protected bool LoadGlyphData(uint charCode, out GlyphData glyphContourData)
    {
        // On a miss the glyph is loaded and its outline arrays are copied, because the next load
        // reuses the face's glyph slot.
        if (!glyphCache.TryGetValue(charCode, out glyphContourData))
        {
            face.LoadGlyph(charCode, LoadFlags.Default, LoadTarget.Normal);
            GlyphData data = new GlyphData();
            data.Ascender = face.Size.Metrics.Ascender.ToDouble();
            data.HorizontalAdvance = face.Glyph.Metrics.HorizontalAdvance.ToDouble();
            // Contours, points and tags can be null for a glyph without an outline; null is kept
            // as is rather than turned into an empty array.
            data.ContourEnds = (short[])face.Glyph.Outline.Contours?.Clone();
            FTVector[] collection2 = face.Glyph.Outline.Points;
            FTVector[] collection4;
            if (collection2 != null)
            {
                // Builds a new array, so the cached points do not share FreeType's array.
                collection4 = collection2.Select(p => new FTVector { X = p.X, Y = p.Y }).ToArray();
            }
            else
            {
                collection4 = null;
            }

            data.Points = collection4;
            data.Tags  = (byte[])face.Glyph.Outline.Tags?.Clone();
            glyphContourData = data;
            glyphCache[charCode] = glyphContourData;
        }

        // A glyph counts as present when it has an outline or a positive advance. A space with
        // width but no contours passes; a zero-width glyph with no outline fails.
        return glyphContourData.ContourEnds != null || (GetValueAt(charCode) > 0.0);
    }

    /// <inheritdoc />
    public void FillIndices(uint charCode, int[] buffer)
    {
    }

    /// <inheritdoc />
    public uint GetNext(uint glyphIndex)
    {
        return face.GetCidFromGlyphIndex(glyphIndex);
    }

    /// <inheritdoc />
    public char GetCharAt(uint charCode)
    {
        // Returns '\0' when the face has no glyph names; otherwise only the first character of the
        // name is returned.
        if (!face.HasGlyphNames)
        {
            return '\0';
        }
        return face.GetGlyphName(charCode, 65536)[0];
    }

    /// <inheritdoc />
    public uint GetCharIndex(char charCode)
    {
        // Returns 0 when the active charmap has no glyph for the character; TryLoadGlyph treats 0
        // as missing.
        return face.GetCharIndex(charCode);
    }

    /// <inheritdoc />
    public double GetKerning(uint lglyph, uint rglyph)
    {
        // Only the horizontal kerning component is used, relative to the 1024 base size.
        return face.GetKerning(lglyph, rglyph, KerningMode.Default).X.ToDouble() / (1024.0 * scale);
    }

    /// <inheritdoc />
    public double GetWeight(uint glyphIndex)
    {
        // Loads straight into the face, bypassing glyphCache and replacing the glyph slot's
        // content.
        face.LoadGlyph(glyphIndex, LoadFlags.Default, LoadTarget.Normal);
        double num   = face.Glyph.Metrics.Height.ToDouble();
        double num2  = face.Glyph.Metrics.HorizontalBearingY.ToDouble();
        double num3  = 1024.0;
        double num4  = scale;
        double num5  = num3 * num4;
        // Height minus top bearing is the extent below the baseline. Height 900 and bearing 700 at
        // scale 1 give 200 / 1024 ≈ 0.195.
        return (num - num2) / num5;
    }

    private PointTag GetPointTag(byte tag)
    {
        // Reads the low two bits of a FreeType point tag: 0 is an off-curve quadratic control, 2
        // is a cubic control (EXT), and 1 or 3 is an on-curve point.
        int num = tag & 3;
        if (num == 0)
        {
            return PointTag.OFF;
        }
        if (num == 2)
        {
            return PointTag.EXT;
        }
        return PointTag.ON;
    }

    /// <summary>
    /// Samples one closed contour, from startPoint to endPoint inclusive, into a polyline. Straight
    /// runs keep their on-curve points, each quadratic segment adds 4 samples and each cubic
    /// segment adds 9. The sampling helpers leave out both endpoints, so each endpoint is added
    /// only by the step that reaches it.
    /// </summary>
    protected List<Point2D> CreateContourCurves(FTVector[] outlinePoints, byte[] tags, int startPoint, int endPoint)
    {
        int num  = 5;
        int num2 = 10;
        List<Point2D> list = new List<Point2D>();
        // The polyline must not start on a control point. If the first point is off-curve, it
        // starts at the last point when that is on-curve, or else at the midpoint of the last and
        // first points: last (0,0) and first (10,0), both off-curve, start at (5,0).
        if (GetPointTag(tags[startPoint]) == PointTag.OFF)
        {
            if (GetPointTag(tags[endPoint]) == PointTag.ON)
            {
                list.Add(outlinePoints[endPoint].ToPointD());
            }
            else
            {
                list.Add((outlinePoints[endPoint].ToPointD() + outlinePoints[startPoint].ToPointD()) * 0.5);
            }
        }
        int i = startPoint;
        while (i <= endPoint)
        {
            switch (GetPointTag(tags[i]))
            {
                case PointTag.ON:
                {
                    // When the contour began off-curve, the final on-curve point was already added
                    // as the start, so it is not repeated.
                    if (i < endPoint || GetPointTag(tags[startPoint]) != PointTag.OFF)
                    {
                        list.Add(outlinePoints[i].ToPointD());
                    }
                    break;
                }
                case PointTag.OFF:
                {
                    // The next index wraps to startPoint after the last point, so the closing
                    // segment is handled too.
                    int num3 = i == endPoint ? startPoint : (i + 1);
                    // Two consecutive controls imply an on-curve point at their midpoint. The
                    // curve up to that midpoint is sampled, the midpoint is added, and the scan
                    // moves on.
                    while (i < endPoint && GetPointTag(tags[num3]) == PointTag.OFF)
                    {
                        Point2D midPoint = (outlinePoints[num3].ToPointD() + outlinePoints[i].ToPointD()) * 0.5;
                        List<Point2D> collection = QuadraticCurve(list.Last(), midPoint, outlinePoints[i].ToPointD(), num);
                        list.AddRange(collection);
                        list.Add(midPoint);
                        i++;
                        num3 = ((i == endPoint) ? startPoint : (i + 1));
                    }
                    // At the end of a contour that did not start on-curve, the curve closes back
                    // to the first polyline point, with the last point as its control.
                    if (i >= endPoint && GetPointTag(tags[startPoint]) != PointTag.ON)
                    {
                        List<Point2D> collection2 = QuadraticCurve(list.Last(), list.First(), outlinePoints[endPoint].ToPointD(), num);
                        list.AddRange(collection2);
                        break;
                    }
                    // Otherwise the curve ends at the next point, which its own ON case then adds.
                    List<Point2D> collection3 = QuadraticCurve(list.Last(), outlinePoints[num3].ToPointD(), outlinePoints[i].ToPointD(), num);
                    list.AddRange(collection3);
                    break;
                }
                case PointTag.EXT:
                {
                    // Points i and i+1 are the cubic controls, and the segment ends at i+2, or at
                    // startPoint when i+1 is the last point. The extra i++ skips the second
                    // control.
                    int num4 = i + 1 == endPoint ? startPoint : (i + 2);
                    List<Point2D> collection4 = CubicCurve(list.Last(), outlinePoints[num4].ToPointD(), outlinePoints[i].ToPointD(), outlinePoints[i + 1].ToPointD(), num2);
                    list.AddRange(collection4);
                    i++;
                    break;
                }
            }
            i++;
        }
        return list;
    }

    /// <summary>
    /// Quadratic Bezier, sampled at t = k / stepCount for k = 1 to stepCount - 1, excluding both
    /// ends. stepCount 5 gives t = 0.2, 0.4, 0.6, 0.8, and a stepCount of 1 or less gives an empty
    /// list. In the parameter list the end point comes before the control.
    /// </summary>
    protected List<Point2D> QuadraticCurve(Point2D firstPoint, Point2D lastPoint, Point2D controlPoint1, int stepCount)
    {
        List<Point2D> list = new List<Point2D>();
        int num = 1;
        while (num < stepCount)
        {
            double num2 = (double)num / (double)stepCount;
            Point2D item = firstPoint * (1.0 - num2) * (1.0 - num2) + controlPoint1 * 2.0 * (1.0 - num2) * num2 + lastPoint * num2 * num2;
            list.Add(item);
            num++;
        }
        return list;
    }

    /// <summary>
    /// Cubic Bezier, sampled the same way (interior points only); the end point again comes before
    /// the two controls in the parameters.
    /// </summary>
    protected List<Point2D> CubicCurve(Point2D firstPoint, Point2D lastPoint, Point2D controlPoint1, Point2D controlPoint2, int stepCount)
    {
        List<Point2D> list = new List<Point2D>();
        int num = 1;
        while (num < stepCount)
        {
            double num2 = (double)num / (double)stepCount;
            Point2D item = 
                firstPoint * (1.0 - num2) * (1.0 - num2) * (1.0 - num2) 
                + controlPoint1 * 3.0 * (1.0 - num2) * (1.0 - num2) * num2 
                + controlPoint2 * 3.0 * (1.0 - num2) * num2 * num2 
                + lastPoint * num2 * num2 * num2;
            list.Add(item);
            num++;
        }
        return list;
    }

    /// <inheritdoc />
    public List<List<Point2D>> GetContours(uint glyphIndex)
    {
        // A glyph without contours gives an empty list, and so does an outline with at most one
        // point.
        LoadGlyphData(glyphIndex, out var glyphContour);
        List<List<Point2D>> list = new List<List<Point2D>>();
        if (glyphContour.ContourEnds != null)
        {
            if (glyphContour.Points.Length <= 1)
            {
                return list;
            }
            int startPoint = 0;
            // ContourEnds holds the last point index of each contour, and each contour starts one
            // past the previous end: ends {3, 9} give the ranges 0..3 and 4..9.
            for (int j = 0; j < glyphContour.ContourEnds.Length; j++)
            {
                List<Point2D> list2 = CreateContourCurves(glyphContour.Points, glyphContour.Tags, startPoint, glyphContour.ContourEnds[j]);
                // Points are divided by scale only; no other unit conversion is applied.
                list2 = list2.Select(Unscale).ToList();
                List<Point2D> list3 = FilterPoints(list2);
                list.Add(list3);
                startPoint = glyphContour.ContourEnds[j] + 1;
            }
            // When ConvertOptions.Smooth was given, the whole contour list goes through the
            // CurveSmoother chain, and the chain's result replaces it.
            if (smoothContours)
            {
                CurveSmoother smoother = new CurveSmoother(list);
                list = smoother
                       .nuq(smoother, 0, removeAlmostHorizontalLines: false, 8)
                       .nur(0.01, 8)
                       .nuj();
            }
        }
        return list;
    }

    /// <summary>
    /// Remove all repeated and almost repeated points.
    /// </summary>
    protected List<Point2D> FilterPoints(List<Point2D> points)
    {
        // An empty input gives an empty list; otherwise the first point is always kept.
        List<Point2D> list = new List<Point2D>();
        if (points.Count > 0)
        {
            list.Add(points[0]);
            for (int i = 1; i < points.Count; i++)
            {
                // Each point is compared with the previous input point, not with the last kept
                // one. With the default tolerance, a point within 0.001 (the square root of 1e-6)
                // of it is dropped.
                if (points[i].DistanceSquared(points[i - 1]) > FlatnessTolerance)
                {
                    list.Add(points[i]);
                }
            }
            // Trailing points that repeat the first point are trimmed, because the contour is
            // closed implicitly; at least one point always remains.
            while (list.Count > 1 && 
                   list.Last().DistanceSquared(list[0]) <= FlatnessTolerance)
            {
                list.RemoveAt(list.Count - 1);
            }
        }
        return list;
    }

    /// <inheritdoc />
    public bool TryGetName(BoundsShape filter, bool isText, out string errorMessage)
    {
        errorMessage = string.Empty;
        // With kmo set, the kmj entries are used directly as codes and code 0 is allowed.
        // Otherwise each character of kmi is mapped through GetCharIndex, and an unmapped
        // character (0) fails.
        if (filter.kmo)
        {
            for (int i = 0; i < filter.kmj.Count; i++)
            {
                uint charCode = (uint)filter.kmj[i];
                if (!TryLoadGlyph(charCode, filter.kmo, out errorMessage, isText))
                {
                    // Stops at the first failure, leaving that glyph's message in errorMessage.
                    return false;
                }
            }
        }
        else
        {
            // Empty and whitespace-only lines are skipped; in any other line, every character must
            // load, spaces included.
            string[] array = filter.kmi.Split('\n');
            foreach (string text in array)
            {
                if (!(text.Trim() == string.Empty))
                {
                    for (int j = 0; j < text.Length; j++)
                    {
                        char charCode = text[j];
                        uint charCode2 = GetCharIndex(charCode);
                        if (!TryLoadGlyph(charCode2, filter.kmo, out errorMessage, isText))
                        {
                            return false;
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <inheritdoc />
    public bool TryGetName(string characters, out string errorMessage)
    {
        errorMessage = string.Empty;
        string[] array = characters.Split('\n');
        foreach (string text in array)
        {
            if (!(text.Trim() == string.Empty))
            {
                for (int j = 0; j < text.Length; j++)
                {
                    char     charCode     = text[j];
                    uint charCode2 = GetCharIndex(charCode);
                    if (!TryLoadGlyph(charCode2, false, out errorMessage, length: false))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    private bool TryLoadGlyph(uint charCode, bool allowDefaultFallback, out string errorMessage, bool length)
    {
        errorMessage = string.Empty;
        // GetCharIndex returns 0 for an unmapped character, so without fallback that code fails
        // here with an empty message.
        if (!allowDefaultFallback && charCode == 0)
        {
            return false;
        }
        try
        {
            // Loading also fills glyphCache, so later GetContours calls for this code hit the
            // cache.
            return LoadGlyphData(charCode, out var _);
        }
        catch (FreeTypeException ex)
        {
            // Any FreeType error returns false. The message is set only for errors other than
            // ExecutionTooLong, and only when length is false; exceptions of other types
            // propagate.
            if (ex.Error != FTError.ExecutionTooLong)
            {
                if (!length)
                {
                    errorMessage = StringPool.GetString(744474290) + ex.Message;
                }
            }
            return false;
        }
    }

    private Point2D Unscale(Point2D p)
    {
        return new Point2D(p.X / scale, p.Y / scale);
    }

    /// <summary>
    /// Snapshot of one loaded glyph: the face ascender and the glyph's horizontal advance, both as
    /// raw FreeType values, plus copies of the outline's contour ends, points and tags.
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
