/*
 * Points a model view at a change: Show stores the change arguments in the shared change field,
 * then reuses the view named in the top-level window title or creates a new one. It clears the
 * selection and the view's clip planes, and aims the camera from the change owner's three points.
 * It then makes the added items transparent, inserts the given clip planes and selects the removed
 * items. Remove reads change, so Show must set that field before calling it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

public sealed class ViewSynchronizer : IWorkQueue<View, Identifier>
{
    private Model model;

    private ModelChangeArgs<Identifier> change;

    public ViewSynchronizer(
        Model model)
    {
        this.model = model;
    }

    public void Show(
        ModelChangeArgs<Identifier> args)
    {
        change = args;

        // Dequeue returns null when no view matches the window title, and only then is a fresh
        // view inserted.
        View view = Dequeue();
        if (view == null)
        {
            view = CreateView();
        }

        ResetView(view);
        Remove(view);
        Enqueue(view, args);
        // Selecting replaces the empty selection left by ResetView, so only the removed items end
        // up selected.
        SelectObjects(args.removedItems);
    }

    public View Dequeue()
    {
        List<View> views =
            BasePointHelper.GetViews(model).ToList();

        return FindView(views);
    }

    public void Remove(
        View view)
    {
        // The basis is built from the change owner's points A, B and C, and it sets the camera's
        // origin and axes.
        var basis =
            new CoordinateBasis(
                change.owner.GetPointA(),
                change.owner.GetPointB(),
                change.owner.GetPointC());

        // An invalid basis is logged with its three axes, and the view is left with its camera
        // unmoved.
        if (!basis.IsValid())
        {
            Logger.LogError(
                string.Format(
                    ResourceStrings.LookupString(-337324644),
                    basis.GetXAxis(),
                    basis.GetYAxis(),
                    basis.GetZAxis()),
                null);
            return;
        }

        WorkPlane plane =
            BoxCommentLocationBuilder.ToViewCamera(basis);

        var camera =
            change.owner as OrthographicCamera;
        // A zero here makes SetCamera compute a zoom from the plane origin instead.
        double zoomFactor =
            camera == null
                ? 0d
                : camera.ViewToWorldScale;

        var circle =
            change.owner as CircleGeometry;
        // The circle radius becomes the field of view, and owners that aren't a CircleGeometry
        // fall back to 60.
        double fieldOfView =
            circle != null
                ? circle.Radius
                : 60d;

        SetCamera(view, plane, zoomFactor, fieldOfView);
    }

    /// <summary>
    /// The interface's AddRange adds nothing to any queue and only selects the given objects.
    /// </summary>
    void IWorkQueue<View, Identifier>.AddRange(ICollection<Identifier> values) => SelectObjects(values);

    public void SelectObjects(
        ICollection<Identifier> identifiers)
    {
        // An empty collection returns early and leaves the current selection as it was.
        if (!identifiers.Any())
        {
            return;
        }

        var selector =
            new ModelObjectSelector();

        List<string> guids =
            identifiers
                .Select(identifier => identifier.GUID.ToString())
                .ToList();

        // Identifiers are matched to model objects by their GUID strings.
        List<ModelObject> objects =
            model.FetchModelObjects(guids, false);

        selector.Select(
            GeometryExtensions.ToArrayList(objects));
    }

    public void Enqueue(
        View view,
        ModelChangeArgs<Identifier> args)
    {
        ApplyTransparency(args.addedItems);
        AddClippingPlanes(view, args.clippingPlanes);
    }

    private static View CreateView()
    {
        var view =
            new View();
        view.Insert();
        view.Name =
            ResourceStrings.LookupString(-337324592);
        return view;
    }

    private static View FindView(
        IList<View> views)
    {
        IntPtr handle =
            BasePointHelper.GetTopLevelHandle();

        string viewName =
            HandleValidator.GetInstance().GetWindowTitle(handle);
        // The view name is the title text starting two characters after the first '-'. For
        // example, "App - Main" gives "Main".
        viewName =
            viewName.Substring(viewName.IndexOf('-') + 2);

        return views.FirstOrDefault(
            view => view.Name == viewName);
    }

    private void ResetView(
        View view)
    {
        ClearSelection();
        ViewHandler.RedrawView(view);

        // Clip planes are deleted only while the view is visible. A hidden view keeps its old
        // planes, and the new ones are added beside them.
        if (view.IsVisible())
        {
            foreach (ClipPlane clipPlane in view.GetClipPlanes())
            {
                clipPlane.Delete();
            }
        }
    }

    private void SetCamera(
        View view,
        WorkPlane plane,
        double zoomFactor,
        double fieldOfView)
    {
        var camera =
            new ViewCamera();
        camera.View = view;
        camera.Location = plane.GetOrigin();
        camera.DirectionVector = plane.GetAxisX();
        camera.UpVector = plane.GetAxisY();
        // An orthographic scale above zero is used as it is, and anything else falls back to the
        // computed value.
        camera.ZoomFactor =
            zoomFactor > 0d
                ? zoomFactor
                : ComputeZoomFactor(plane.GetOrigin());
        camera.FieldOfView = fieldOfView;
        camera.Modify();
        camera.Modify();
    }

    private static double ComputeZoomFactor(
        Point origin)
    {
        // Straight-line distance of the origin from the model origin.
        double distance =
            Math.Sqrt(
                Math.Pow(origin.X, 2d) +
                Math.Pow(origin.Y, 2d) +
                Math.Pow(origin.Z, 2d));

        // For example, an origin at (3421.4, 0, 0) gives a zoom factor of 1.
        double zoomFactor =
            distance / 3421.4;

        // The negated comparison also catches NaN as well as zero, and both return 25.
        if (!(zoomFactor > 0d))
        {
            return 25d;
        }

        return zoomFactor;
    }

    private void ApplyTransparency(
        List<Identifier> identifiers)
    {
        if (!identifiers.Any())
        {
            return;
        }

        List<string> guids =
            identifiers
                .Select(identifier => identifier.GUID.ToString())
                .ToList();

        List<ModelObject> objects =
            model.FetchModelObjects(guids, false);

        ModelObjectVisualization.SetTransparency(
            objects,
            default(TemporaryTransparency));
    }

    private static void AddClippingPlanes(
        View view,
        List<Calbedex.Plugins.Core.Comments.Models.BoxCommentLocationModelClippingPlane> planes)
    {
        // A null view or null plane list adds no planes and raises no error.
        if (view == null || planes == null)
        {
            return;
        }

        if (planes.Count <= 0)
        {
            return;
        }

        foreach (var plane in planes)
        {
            // Planes with a non-finite location or direction are skipped one by one, and the rest
            // are still inserted.
            if (!plane.Location.IsFinite())
            {
                continue;
            }

            if (!plane.Direction.IsFinite())
            {
                continue;
            }

            Vector3D location =
                UnitConverter.ToDisplayCoordinate(plane.Location);
            // The display coordinates are remapped to (X, -Z, Y). For example, (1, 2, 3) becomes
            // (1, -3, 2).
            var point =
                new Point(location.X, -location.Z, location.Y);
            Vector upVector =
                BoxCommentLocationBuilder.ToVector(plane.Direction);

            var clipPlane =
                new ClipPlane();
            clipPlane.View = view;
            clipPlane.Location = point;
            clipPlane.UpVector = upVector;
            clipPlane.Insert();
        }
    }

    private static void ClearSelection()
    {
        var selector =
            new ModelObjectSelector();
        // Selecting an empty list clears whatever was selected before.
        selector.Select(new ArrayList());
    }
}
