/*
 * Two static helpers: one maps each UserModule value to the PluginFeature of the same name, and
 * one filters a tree of form elements against a 2D box.
 */
using Calbedex.Plugins.Core.Client;
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

internal static class ProcessKindExtensions
{
    #region Messages

    internal static PluginFeature ToProcessKind(this UserModule sender)
    {
        switch (sender)
        {
            case UserModule.Comments:
                return PluginFeature.Comments;
            case UserModule.Upload:
                return PluginFeature.Upload;
            case UserModule.ClashDetection:
                return PluginFeature.ClashDetection;
            case UserModule.ModelSelection:
                return PluginFeature.ModelSelection;
            case UserModule.ModelValidation:
                return PluginFeature.ModelValidation;
            // Any module without a matching feature maps to Unknown.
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
            // Blobs and triangles are kept whatever their position.
            if (bimItem is EmbeddedBlob || bimItem is Triangle)
            {
                result.Add(bimItem);
                continue;
            }

            if (bimItem is ContourGroup)
            {
                ContourGroup geom = (ContourGroup)bimItem;
                // Groups are flattened, so their matching children are added but the group itself
                // never is. A group holding a Triangle and an element outside the box yields only
                // the Triangle.
                result.AddRange(FilterElements(geom.Children, polygon));
            }
            else
            {
                BoundingBox2 bimItemPolygon = new BoundingBox2();
                // A fresh box is filled with the element's layout, then tested against the filter
                // box.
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
