/*
 * Maps tf values to PluginFeature, with every unlisted value giving Unknown, and filters form
 * elements against a polygon. The filter keeps EmbeddedBlob and Triangle items unconditionally,
 * flattens ContourGroup items into their filtered children, and tests every other item's bounds
 * for intersection.
 */
using Calbedex.Plugins.Core.Client;
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

internal static class ProcessKindExtensions
{
    #region Messages

    internal static PluginFeature ToProcessKind(this tf sender)
    {
        switch (sender)
        {
            case tf.heg:
                return PluginFeature.Comments;
            case tf.heh:
                return PluginFeature.Upload;
            case tf.hei:
                return PluginFeature.ClashDetection;
            case tf.hej:
                return PluginFeature.ModelSelection;
            case tf.hek:
                return PluginFeature.ModelValidation;
            default:
                return PluginFeature.Unknown;
        }
    }

    #endregion
}

internal static class ElementFilter
{
    public static List<FormElement> FilterElements(List<FormElement> bimItems, BoundingBox2 polygon)
    {
        List<FormElement> result = new List<FormElement>();

        foreach (var bimItem in bimItems)
        {
            if (bimItem is EmbeddedBlob || bimItem is Triangle)
            {
                result.Add(bimItem);
                continue;
            }

            // Groups never reach the result themselves, only their matching descendants, at any
            // depth.
            if (bimItem is ContourGroup)
            {
                ContourGroup geom = (ContourGroup)bimItem;
                result.AddRange(FilterElements(geom.Children, polygon));
            }
            else
            {
                // Other items are kept when the box AttachLayout fills from a fresh BoundingBox2
                // intersects the polygon.
                BoundingBox2 bimItemPolygon = new BoundingBox2();
                bimItem.AttachLayout(bimItemPolygon);
                if (polygon.Intersects(bimItemPolygon))
                {
                    result.Add(bimItem);
                }
            }
        }

        return result;
    }
}
