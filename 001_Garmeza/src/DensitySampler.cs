/*
 * Picks out the elements that crowd into a small part of the combined drawing area. A grid of at
 * most 32 cells per side is laid over the combined bounds, and each element drops five points into
 * it: its center and four corners. If over 90% of cells are empty and some cell is dense, it
 * returns the elements centered near dense cells; otherwise it returns the input list.
 */
using System;
using System.Collections.Generic;

internal static class
DensitySampler
{
    public static List<FormElement> SampleSparseItems(List<FormElement> primitGiven)
    {
        BoundingBox2 maxActPrimitBounds = DrawingLoader.CombineEntities(primitGiven, false, true, null);
        // A cell is dense above this count; for example, 10 elements give (int)(9.0)*5 = 45, out
        // of 50 points in all.
        int resolution = (int)(primitGiven.Count * 0.9f) * 5;
        
        int XRes;
        int YRes;
        
        // The longer side gets 32 cells and the shorter side is scaled to match, clamped to 1..32;
        // a 200 by 50 box gives 32 by (int)(32/200*50) = 8.
        if (maxActPrimitBounds.Size().X / maxActPrimitBounds.Size().Y > 1)
        {
            XRes = 32;
            YRes = Math.Min(32, Math.Max(1, (int)(32d / maxActPrimitBounds.Size().X * maxActPrimitBounds.Size().Y)));
        }
        else
        {
            YRes = 32;
            XRes = Math.Min(32, Math.Max(1, (int)(32d / maxActPrimitBounds.Size().Y * maxActPrimitBounds.Size().X)));
        }
        
        int[,] matrix = new int[XRes, YRes];        

        // This is Max.X of a freshly built box; an element whose bounds still hold it is always
        // selected below.
        double something = new BoundingBox2().Max.X;
        foreach (FormElement annoying in primitGiven)
        {
            BoundingBox2 currActPrimitBounds = new BoundingBox2();
            annoying.AttachLayout(currActPrimitBounds);

            var cornerPoints = new Vector2D[]
            {
                currActPrimitBounds.Center() - maxActPrimitBounds.Min,
                currActPrimitBounds.Min - maxActPrimitBounds.Min,
                new Vector2D(currActPrimitBounds.Max.X, currActPrimitBounds.Min.Y) - maxActPrimitBounds.Min,
                new Vector2D(currActPrimitBounds.Min.X, currActPrimitBounds.Max.Y) - maxActPrimitBounds.Min,
                currActPrimitBounds.Max - maxActPrimitBounds.Min
            };

            for (int jjj = 0; jjj < cornerPoints.Length; jjj++)
            {
                Vector2D point = cornerPoints[jjj];
                // A point on the far edge would map to index XRes or YRes, so the index is
                // clamped.
                int iii = Math.Min(XRes - 1, Math.Max(0, (int)(point.X / maxActPrimitBounds.Size().X * XRes)));
                int jjjj = Math.Min(YRes - 1, Math.Max(0, (int)(point.Y / maxActPrimitBounds.Size().Y * YRes)));
                matrix[iii, jjjj]++;
            }
        }


        int denominator = XRes * YRes;
        
        float trash = 0;
        for (int iii = 0; iii < XRes; iii++)
        {
            for (int jjj = 0; jjj < YRes; jjj++)
            {
                if (matrix[iii, jjj] < 1)
                {
                    trash++;
                }
            }
        }        

        List<FormElement> newSmartPrimitAligned = new List<FormElement>();
        bool hasBoundsToRework = false;
        for (int iii = 0; iii < XRes; iii++)
        {
            for (int jjj = 0; jjj < YRes; jjj++)
            {
                if (matrix[iii, jjj] > resolution)
                {
                    var realLocation = new Vector2D(iii * maxActPrimitBounds.Size().X / XRes + maxActPrimitBounds.Size().X / XRes / 2 + maxActPrimitBounds.Min.X,
                                               jjj * maxActPrimitBounds.Size().Y / YRes + maxActPrimitBounds.Size().Y / YRes / 2 + maxActPrimitBounds.Min.Y);
                    var mapRange   = new Vector2D(maxActPrimitBounds.Size().X / XRes, maxActPrimitBounds.Size().Y / YRes);
                    
                    // An element is added once for each dense cell whose center lies within one
                    // cell size of the element's center.
                    foreach (FormElement primit in primitGiven)
                    {
                        BoundingBox2 primitBounds = new BoundingBox2();
                        primit.AttachLayout(primitBounds);
                        if (primitBounds.Max.X == something || Math.Abs(realLocation.X - primitBounds.Center().X) < mapRange.X && Math.Abs(realLocation.Y - primitBounds.Center().Y) < mapRange.Y)
                        {
                            newSmartPrimitAligned.Add(primit);
                            
                        }
                    }

                    hasBoundsToRework = true;
                }
            }
        }
        
        // The result changes only when the drawing is mostly empty and at least one cell was
        // dense.
        if ((float)trash / denominator > 0.9 & hasBoundsToRework)
        {
            return newSmartPrimitAligned;
        }

        return primitGiven;
    }
}
