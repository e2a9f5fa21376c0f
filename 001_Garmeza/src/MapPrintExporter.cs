/*
 * Exports a scene's parts to a paged render output: it checks the input, derives the page layout
 * and drawing scale, sets up a single page and renders the parts that pass a visibility map. The
 * order in Export matters, since ComputeLayout feeds ComputeScale, and PrepareTexts sets the scene
 * transform that RenderAll later reads. The page comes either from the content extent, matched
 * against A-series thresholds, or from an explicit definition, which may be divided by a level
 * factor so the longest side stays at most 14400 after division. Input problems raise
 * ExportProcessException, and an AggregateException while rendering deletes the partly written
 * output file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpFont;

#region tsm_stuff
internal static class MapPrintExporter
{
    #region page

    /// <summary>
    /// Returns whatever the writer's report produces; exportReport is passed straight to it after
    /// rendering.
    /// </summary>
    public static List<string> Export(ExportOptions options, SceneState scene, string outputPath, bool exportReport)
    {
        if (scene.Parts == null || scene.Parts.Count < 1)
        {
            throw new ExportProcessException(ResourceStrings.LookupString(-337271342));
        }
        if (!Directory.Exists(Path.GetDirectoryName(outputPath)))
        {
            throw new ExportProcessException(ResourceStrings.LookupString(-337271791));
        }
        scene.Layout = MapPrintExporter.ComputeLayout(options, scene);
        // A left margin of at least double.Epsilon is used directly as the scale; otherwise it is
        // computed from the layout that the line above just set.
        scene.Scale = (options.GetMarginLeft() >= double.Epsilon) ? options.GetMarginLeft() : MapPrintExporter.ComputeScale(scene.Layout, options);
        ProjectData project = ContentExtensions.BuildMetadata(options);
        project.Code = outputPath;
        ViewerSettings settings = ContentExtensions.BuildLayout(options);
        // The writer's depth follows the layout level, so with a repeat level of 3 the settings
        // get depth 3.
        settings.SetDepth(scene.Layout.GetLevel());
        RenderWriter writer = new RenderWriter(settings, project);
        writer.RegisterFonts(scene.Parts);
        MovableItem page = new MovableItem();
        // The page is translated to the layout's top-left corner and anchored at its bottom-right,
        // so page coordinates start at the layout origin.
        page.SetTransform(AffineMatrix.CreateTranslation(scene.Layout.GetLayout().Left, scene.Layout.GetLayout().Top));
        page.SetPosition(new Vector2D(scene.Layout.GetLayout().Left, scene.Layout.GetLayout().Top));
        page.SetAnchor(new Vector2D(scene.Layout.GetLayout().Right, scene.Layout.GetLayout().Bottom));
        page.SetDepthOrder(0);
        writer.BeginPage(page);
        try
        {
            MapPrintExporter.PrepareTexts(options, scene);
            Dictionary<int, bool> visibility = MapPrintExporter.BuildVisibility(options, scene);
            MapPrintExporter.RenderAll(writer, scene, visibility, options.IsEnabled);
        }
        catch (AggregateException)
        {
            try
            {
                File.Delete(outputPath);
            }
            catch
            {
            }

            throw;
        }
        return writer.ExportReport(exportReport);
    }

    private static void PrepareTexts(ExportOptions options, SceneState scene)
    {
        // Export has already rejected empty part lists, so here the guard only matters for other
        // callers; with no parts, no transform is set.
        if (scene.Parts != null && scene.Parts.Count >= 1)
        {
            using (IEnumerator<PathText> enumerator = scene.Parts.OfType<PathText>().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PathText pathText = enumerator.Current;
                    // Both resource strings are stripped from every path text before rendering.
                    pathText.Text = pathText.Text.Replace(ResourceStrings.LookupString(-337271710), string.Empty).Replace(ResourceStrings.LookupString(-337367624), string.Empty);
                }
            }
            // Needs scene.Scale and scene.Layout to be set already; RenderAll reads the resulting
            // transform from scene.Owner.
            scene.Owner = MapPrintExporter.CreateTransform(scene.Scale, options.GetLayout(), scene.Layout);
        }
    }

    /// <summary>
    /// Each pass takes a rotated copy and then swaps Left with Top and Right with Bottom, repeating
    /// until the copy reports zero rotation.
    /// </summary>
    private static PaperSize NormalizeRotation(PaperSize paper)
    {
        PaperSize result = new PaperSize(paper);
        while (result.GetRotation() != 0)
        {
            result = result.CreateRotatedCopy();
            float swap = result.Left;
            result.Left = result.Top;
            result.Top = swap;
            swap = result.Right;
            result.Right = result.Bottom;
            result.Bottom = swap;
        }
        return result;
    }

    private static Dictionary<int, bool> BuildVisibility(ExportOptions options, SceneState scene)
    {
        Dictionary<int, bool> visibility = new Dictionary<int, bool>();
        // Where is evaluated lazily, so ContainsKey sees entries added in earlier iterations: null
        // layers are skipped, and for duplicate indices only the first layer's filter result is
        // kept.
        foreach (DrawingLoader.Layer layer in scene.Connections.Where((DrawingLoader.Layer item) => item != null && !visibility.ContainsKey(item.Index)))
        {
            visibility.Add(layer.Index, options.GetNameFilter()(layer.Name, layer.IsOn));
        }
        return visibility;
    }

    private static void RenderAll(RenderWriter writer, SceneState scene, Dictionary<int, bool> visibility, bool enforceMinimum)
    {
        // Rendering runs at most twice: a second attempt happens only after a FreeType
        // ExecutionTooLong error while the static configuration is enabled, and anything thrown by
        // that attempt propagates.
        try
        {
            RenderWriter renderWriter = writer;
            List<FormElement> elements = scene.Parts;
            Dictionary<int, bool> dictionary = visibility;
            AffineMatrix transform = scene.Owner;
            double scale = scene.Scale;
            List<DrawingLoader.Layer> layers = scene.Connections;
            bool renderFlag = enforceMinimum;
            MapPrintExporter.RenderItems(renderWriter, elements, dictionary, transform, scale, layers, renderFlag);
        }
        catch (FreeTypeException freeTypeException)
        {
            if (freeTypeException.Error == Error.ExecutionTooLong && StaticConfig.IsEnabled())
            {
                // The writer is flushed before the retry; the retry repeats every element,
                // including those rendered before the error.
                writer.Flush();

                RenderWriter renderWriter = writer;
                List<FormElement> elements = scene.Parts;
                Dictionary<int, bool> dictionary = visibility;
                AffineMatrix transform = scene.Owner;
                double scale = scene.Scale;
                List<DrawingLoader.Layer> layers = scene.Connections;
                bool renderFlag = enforceMinimum;
                MapPrintExporter.RenderItems(renderWriter, elements, dictionary, transform, scale, layers, renderFlag);

                return;
            }
            // Other FreeType errors, or ExecutionTooLong with the configuration disabled, are
            // rethrown unchanged.
            throw;
        }
    }

    private static void RenderItems(RenderWriter writer, List<FormElement> elements, Dictionary<int, bool> visibility, AffineMatrix transform, double scale, List<DrawingLoader.Layer> layers, bool enforceMinimum)
    {
        // Each element is looked up by its Order value; an element with no entry is skipped, and
        // one is rendered only when its stored value is false.
        foreach (FormElement element in elements)
        {
            bool excluded;
            if (visibility.TryGetValue(element.Order, out excluded))
            {
                if (!excluded)
                {
                    writer.RenderItem(element, transform, scale, layers, null, enforceMinimum);
                }
            }
        }
    }

    /// <summary>
    /// Builds a scale-plus-translation matrix where the offset depends on the pivot mode; an
    /// unknown mode throws ArgumentOutOfRangeException.
    /// </summary>
    private static AffineMatrix CreateTransform(double scale, PivotMode pivot, DisplayOptions display)
    {
        AffineMatrix result = new AffineMatrix();
        AffineMatrix inner = new AffineMatrix();
        Vector2D origin = Vector2D.Zero();
        AffineMatrix builder = GeometryHelpers.CreateBuilder();
        double offsetX;
        double offsetY;
        switch (pivot)
        {
            // Moves the content minimum to the origin: with Min.X = 2 and scale 10, offsetX = -20,
            // so x = 2 maps to 0.
            case PivotMode.Origin:
                offsetX = origin.X - display.GetStyle().Min.X * scale;
                offsetY = origin.Y - display.GetStyle().Min.Y * scale;
                break;
            // Scales only, with no shift.
            case PivotMode.OriginNoTranslate:
                offsetX = 0d;
                offsetY = 0d;
                break;
            case PivotMode.CenterIfNeeded:
            case PivotMode.Center:
                // CenterIfNeeded centers only when the display's visible flag is set, which
                // ClipToDefinition does when the content overflows the definition on an axis.
                if (pivot == PivotMode.Center || display.IsVisible())
                {
                    double contentWidth = (display.GetStyle().Max.X + display.GetStyle().Min.X) * scale;
                    double freeWidth = display.GetLayout().Width() - contentWidth;
                    offsetX = origin.X + freeWidth / 2d;
                    double contentHeight = (display.GetStyle().Max.Y + display.GetStyle().Min.Y) * scale;
                    double freeHeight = display.GetLayout().Height() - contentHeight;
                    offsetY = origin.Y + freeHeight / 2d;
                }
                else
                {
                    // Without centering, the display's scale vector is subtracted instead, the
                    // vector ApplyRepeat sets.
                    offsetX = origin.X - display.GetScale().X;
                    offsetY = origin.Y - display.GetScale().Y;
                }
                break;
            default:
                throw new ArgumentOutOfRangeException(string.Format(ResourceStrings.LookupString(-337271718), pivot));
        }

        // Uniform scale on the diagonal with the chosen offsets as translation, then passed
        // through the builder and two wrapper matrices.
        AffineMatrix translation = new AffineMatrix(scale, 0d, 0d, scale, offsetX, offsetY);
        builder.Append(translation);
        inner.Prepend(builder);
        result.Append(inner);

        return result;
    }

    private static double ComputeScale(DisplayOptions display, ExportOptions options)
    {
        // With options flagged as dirty, the left margin is the scale, and a margin that is zero
        // within double.Epsilon is rejected.
        if (options.IsOptionsDirty)
        {
            if (Math.Abs(options.GetMarginLeft()) < double.Epsilon)
            {
                throw new ExportProcessException(ResourceStrings.LookupString(-337271622));
            }
            return options.GetMarginLeft();
        }
        else
        {
            if (display.GetStyle() == null)
            {
                throw new ExportProcessException(ResourceStrings.LookupString(-337271560));
            }
            double pageWidth;
            double pageHeight;
            // Fixed paper uses the layout size in points; otherwise the page is sized from the
            // content itself, so the scale becomes the meters-to-points factor.
            if (options.GetPaperSize() == Alignment2.Fixed)
            {
                pageWidth = display.GetLayout().Width();
                pageHeight = display.GetLayout().Height();
            }
            else
            {
                pageWidth = UnitMath.MetersToPoints(display.GetStyle().Size().X);
                pageHeight = UnitMath.MetersToPoints(display.GetStyle().Size().Y);
            }

            // Example: a 595 x 842 page over 0.2 x 0.3 content gives scaleX 2975 and scaleY about
            // 2806.7; Letterbox keeps 2806.7 so the content fits, Fill keeps 2975 so the page is
            // covered.
            double scaleX = pageWidth / display.GetStyle().Size().X;
            double scaleY = pageHeight / display.GetStyle().Size().Y;

            double pageScale = options.GetPageFitMode() switch
            {
                ScaleMode.Letterbox => Math.Min(scaleX, scaleY),
                ScaleMode.Fill => Math.Max(scaleX, scaleY),
                ScaleMode.Fixed => 1d / options.GetZoom() * UnitMath.MmToPoints(1f),
                _ => throw new ArgumentOutOfRangeException(string.Format(ResourceStrings.LookupString(-337271612), options.GetPageFitMode())),
            };

            // Dividing by the level matches the layout, which ApplyRepeat has already divided by
            // the same level; level 2 turns 2806.7 into about 1403.3.
            pageScale /= display.GetLevel();

            return pageScale;
        }
    }

    private static DisplayOptions ComputeLayout(ExportOptions options, SceneState scene)
    {
        DisplayOptions display = new DisplayOptions();
        // The style starts as the combined extent of all parts and is replaced only when a
        // definition is applied.
        display.SetStyle(DrawingLoader.CombineEntities(scene.Parts, false, false, new FontFaceLoader()));
        DisplayOptions effectiveDisplay = display;
        if (options.IsDefinitionDirty)
        {
            effectiveDisplay = MapPrintExporter.ApplyDefinition(options, effectiveDisplay);
        }

        if (effectiveDisplay.GetLayout() == null)
        {
            DisplayOptions display3 = effectiveDisplay;
            // With no layout, the paper comes from the units (the enum default when unset), and a
            // sheet whose width is at least its height is swapped for a rotated copy.
            display3.SetLayout(MapPrintExporter.GetPaperRect(effectiveDisplay.GetUnits().GetValueOrDefault()));
            if (effectiveDisplay.GetLayout().Width() >= effectiveDisplay.GetLayout().Height())
            {
                effectiveDisplay.SetLayout(effectiveDisplay.GetLayout().CreateRotatedCopy());
            }
        }

        double pageWidth = UnitMath.ScaledPointsToMm(effectiveDisplay.GetLayout().Width() * effectiveDisplay.GetLevel());
        double pageHeight = UnitMath.ScaledPointsToMm(effectiveDisplay.GetLayout().Height() * effectiveDisplay.GetLevel());
        // A page area below 0.01 returns at once, leaving the units unset.
        if (pageWidth * pageHeight < 0.01)
        {
            return effectiveDisplay;
        }
        if (!effectiveDisplay.GetUnits().HasValue)
        {
            // Units are inferred from size only when not given; a size beyond every threshold
            // falls back to A4 and forces fixed paper.
            effectiveDisplay.SetUnits(new ExportTimestamp?(MapPrintExporter.GetPageSize(pageWidth * 1000.0, pageHeight * 1000.0)));
            if (effectiveDisplay.GetUnits().GetValueOrDefault() == ExportTimestamp.Custom)
            {
                effectiveDisplay.SetUnits(new ExportTimestamp?(ExportTimestamp.A4));
                options.SetPaperSize(Alignment2.Fixed);
            }
        }
        return effectiveDisplay;
    }

    private static DisplayOptions ApplyDefinition(ExportOptions options, DisplayOptions display)
    {
        // A definition sets bounds and then the repeat level; without one, an explicit timestamp
        // sets the units and requires fixed paper.
        if (options.GetDefinition() != null)
        {
            display = ApplyBounds(options, display);
            display = ApplyRepeat(options, display);
        }
        else
        {
            if (options.GetTimestamp().HasValue)
            {
                display.SetUnits(options.GetTimestamp());
                if (options.GetPaperSize() != Alignment2.Fixed)
                {
                    throw new ExportProcessException(ResourceStrings.LookupString(-337271002));
                }
            }
        }
        return display;
    }

    private static DisplayOptions ApplyRepeat(ExportOptions options, DisplayOptions display)
    {
        float width = display.GetLayout().Width();
        float height = display.GetLayout().Height();
        display.SetLevel(options.GetRepeatCount());
        float longestSide = Math.Max(width, height);
        // Example: a longest side of 30000 at repeat 2 gives 15000 > 14400, so the level becomes 2
        // * ceil(30000 / 14400) = 2 * 3 = 6.
        if (longestSide / display.GetLevel() > 14400f)
        {
            display.SetLevel(display.GetLevel() * (int)Math.Ceiling((double)(longestSide / 14400f)));
        }
        // All four edges are divided by the final level, so layout coordinates shrink by that
        // factor.
        display.SetLayout(new PaperSize(display.GetLayout().Left / display.GetLevel(), display.GetLayout().Top / display.GetLevel(), display.GetLayout().Right / display.GetLevel(), display.GetLayout().Bottom / display.GetLevel()));
        // The scale vector is the definition's size per level, converted from meters to points.
        display.SetScale(new Vector2D(UnitMath.MetersToPoints(options.GetDefinition().Size().X / display.GetLevel()), UnitMath.MetersToPoints(options.GetDefinition().Size().Y / display.GetLevel())));
        return display;
    }

    private static DisplayOptions ApplyBounds(ExportOptions options, DisplayOptions display)
    {
        // Clipped paper returns the clipped clone early, so the layout and style assignments below
        // are skipped.
        if (options.GetPaperSize() == Alignment2.Clipped)
        {
            return ClipToDefinition(display, options);
        }
        // The layout takes the definition's corners in points, while the style keeps a copy of
        // those corners in meters.
        display.SetLayout(new PaperSize((float)UnitMath.MetersToPoints(options.GetDefinition().Min.X), (float)UnitMath.MetersToPoints(options.GetDefinition().Min.Y), (float)UnitMath.MetersToPoints(options.GetDefinition().Max.X), (float)UnitMath.MetersToPoints(options.GetDefinition().Max.Y)));
        BoundingBox2 bounds = new BoundingBox2();
        bounds.Min = new Vector2D { X = options.GetDefinition().Min.X, Y = options.GetDefinition().Min.Y };
        bounds.Max = new Vector2D { X = options.GetDefinition().Max.X, Y = options.GetDefinition().Max.Y };
        display.SetStyle(bounds);
        return display;
    }

    private static DisplayOptions ClipToDefinition(DisplayOptions display, ExportOptions options)
    {
        // Works on a clone, so the display passed in keeps its layout and visible flag.
        DisplayOptions result = (DisplayOptions)display.Clone();
        double minX;
        double maxX;
        // Per axis, a definition at least as large as the content is used as is; otherwise the
        // content extent is used and the visible flag is set, which later enables centering.
        if (options.GetDefinition().Size().X >= display.GetStyle().Size().X)
        {
            minX = options.GetDefinition().Min.X;
            maxX = options.GetDefinition().Max.X;
        }
        else
        {
            minX = display.GetStyle().Min.X;
            maxX = display.GetStyle().Max.X;
            result.SetVisible(true);
        }
        double minY;
        double maxY;
        if (options.GetDefinition().Size().Y >= display.GetStyle().Size().Y)
        {
            minY = options.GetDefinition().Min.Y;
            maxY = options.GetDefinition().Max.Y;
        }
        else
        {
            minY = display.GetStyle().Min.Y;
            maxY = display.GetStyle().Max.Y;
            result.SetVisible(true);
        }
        result.SetLayout(new PaperSize((float)UnitMath.MetersToPoints(minX), (float)UnitMath.MetersToPoints(minY), (float)UnitMath.MetersToPoints(maxX), (float)UnitMath.MetersToPoints(maxY)));
        return result;
    }

    private static ExportTimestamp GetPageSize(double width, double height)
    {
        // Values are swapped so width is the shorter side: (300, 200) becomes (200, 300) and fails
        // A4 on height 300, landing in A3.
        if (width > height)
        {
            double shorter = height;
            double longer = width;
            height = longer;
            width = shorter;
        }
        // Thresholds are checked from smallest to largest and both sides must fall below them: 200
        // x 290 gives A4, while any size reaching 842 x 1190 gives Custom.
        if (width < 27.0 && height < 38.0)
        {
            return ExportTimestamp.A10;
        }
        if (width < 38.0 && height < 53.0)
        {
            return ExportTimestamp.A9;
        }
        if (width < 53.0 && height < 75.0)
        {
            return ExportTimestamp.A8;
        }
        if (width < 75.0 && height < 106.0)
        {
            return ExportTimestamp.A7;
        }
        if (width < 106.0 && height < 149.0)
        {
            return ExportTimestamp.A6;
        }
        if (width < 149.0 && height < 211.0)
        {
            return ExportTimestamp.A5;
        }
        if (width < 211.0 && height < 298.0)
        {
            return ExportTimestamp.A4;
        }
        if (width < 298.0 && height < 421.0)
        {
            return ExportTimestamp.A3;
        }
        if (width < 421.0 && height < 595.0)
        {
            return ExportTimestamp.A2;
        }
        if (width < 595.0 && height < 842.0)
        {
            return ExportTimestamp.A1;
        }
        if (width < 842.0 && height < 1190.0)
        {
            return ExportTimestamp.A0;
        }
        return ExportTimestamp.Custom;
    }

    public static PaperSize GetPaperRect(ExportTimestamp size)
    {
        switch (size)
        {
            case ExportTimestamp.A0:
                return PaperSize.SizeA0;
            case ExportTimestamp.A1:
                return PaperSize.SizeA1;
            case ExportTimestamp.A2:
                return PaperSize.SizeA2;
            case ExportTimestamp.A3:
                return PaperSize.SizeA3;
            case ExportTimestamp.A4:
                return PaperSize.SizeA4;
            case ExportTimestamp.A5:
                return PaperSize.SizeA5;
            case ExportTimestamp.A6:
                return PaperSize.SizeA6;
            case ExportTimestamp.A7:
                return PaperSize.SizeA7;
            case ExportTimestamp.A8:
                return PaperSize.SizeA8;
            case ExportTimestamp.A9:
                return PaperSize.SizeA9;
            case ExportTimestamp.A10:
                return PaperSize.SizeA10;
            // Custom and any unlisted value both give the A4 rectangle.
            case ExportTimestamp.Custom:
            default:
                return PaperSize.SizeA4;
        }
    }
    #endregion
}
#endregion
