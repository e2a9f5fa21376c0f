/*
 * Shows a change set in a Tekla Structures model view. Show stores the arguments, then reuses the
 * view whose name matches text taken from a window title or inserts a new one. It then clears the
 * selection and the old clip planes, places the camera from the owner's three points, makes the
 * added objects visible, inserts the given clip planes and selects the removed objects.
 * ApplyCamera reads the arguments stored by Show, so it needs Show, or an earlier Show, to have
 * set them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Comments.Models;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

public sealed class ViewPresenter : IRecordStore<View, Identifier>
{
	private Model model;

	/// <summary>
	/// Replaced on each Show call. ApplyCamera reads the owner geometry from it.
	/// </summary>
	private ItemChangeArgs<Identifier> changeArgs;

	public ViewPresenter(Model model)
	{
		this.model = model;
	}

	/// <summary>
	/// ResetView runs before the clip planes and the selection are applied, so planes and
	/// selections from a previous call are cleared first rather than accumulated.
	/// </summary>
	public void Show(ItemChangeArgs<Identifier> args)
	{
		this.changeArgs = args;
		View view = this.FindExistingView();
		bool flag = view == null;
		if (flag)
		{
			view = ViewPresenter.CreateView();
		}
		this.ResetView(view);
		this.ApplyCamera(view);
		this.ApplyVisualState(view, args);
		this.SelectObjects(args.Removed);
	}

	public View FindExistingView()
	{
		List<View> list = ModelHelpers2.dqa(this.model).ToList<View>();
		View result = ViewPresenter.FindViewByWindowTitle(list);
		return result;
	}

	/// <summary>
	/// If the triple check fails, the three values are logged and the camera is left as it was. The
	/// zoom comes from the radius when the owner is a CircleGeometry, otherwise 0, which makes
	/// SetCamera fall back to a distance-based default. The field of view is 60 unless the owner is
	/// an AngleSettings.
	/// </summary>
	public void ApplyCamera(View view)
	{
		CoordinateTriple triple = new CoordinateTriple(this.changeArgs.Owner.GetFirstPoint(), this.changeArgs.Owner.GetSecondPoint(), this.changeArgs.Owner.GetThirdPoint());
		bool flag = !triple.hvj();
		if (flag)
		{
			Logger.LogFatal(string.Format(StringPool.GetString(744365758), triple.hvc(), triple.hve(), triple.hvg()), null);
		}
		else
		{
			AngleSettings angleSettings = this.changeArgs.Owner as AngleSettings;
			Frame3d frame = ViewportExtensions.ToCameraGeometry(triple);
			CircleGeometry circle = this.changeArgs.Owner as CircleGeometry;
			double zoom = (circle != null) ? circle.Radius : 0.0;
			double fieldOfView = (angleSettings != null) ? angleSettings.quz : 60.0;
			this.SetCamera(view, frame, zoom, fieldOfView);
		}
	}

	/// <summary>
	/// An empty collection does nothing, so the cleared selection from ResetView stays. Objects are
	/// looked up by GUID string.
	/// </summary>
	public void SelectObjects(ICollection<Identifier> identifiers)
	{
		bool flag = !identifiers.Any<Identifier>();
		if (!flag)
		{
			ModelObjectSelector modelObjectSelector = new ModelObjectSelector();
			List<string> list = (from identifier in identifiers
			select identifier.GUID.ToString()).ToList<string>();
			List<ModelObject> list2 = this.model.FetchModelObjects(list, false);
			modelObjectSelector.Select(GeometryExtensions.ToArrayList<ModelObject>(list2));
		}
	}

	public void ApplyVisualState(View view, ItemChangeArgs<Identifier> args)
	{
		this.ApplyTransparency(args.Added);
		ViewPresenter.AddClipPlanes(view, args.ClippingPlanes);
	}

	private static View CreateView()
	{
		View result = new View();
		result.Name = StringPool.GetString(744365810);
		result.Insert();
		return result;
	}

	/// <summary>
	/// Keeps the text from two characters after the first '-'. For example, "A - B" gives "B". With
	/// no '-', IndexOf returns −1 and only the first character is dropped. No matching name returns
	/// null, which makes Show create a view.
	/// </summary>
	private static View FindViewByWindowTitle(IList<View> views)
	{
		IntPtr modelHandle = ModelHelpers2.FindDialogWindowHandle();
		string name = HandleValidator.nng().nnm(modelHandle);
		name = name.Substring(name.IndexOf('-') + 2);
		return views.FirstOrDefault((View view) => view.Name == name);
	}

	private void ResetView(View view)
	{
		ViewPresenter.ClearSelection();
		ViewHandler.RedrawView(view);
		// Clip planes are deleted only when the view is visible.
		bool flag = view.IsVisible();
		if (flag)
		{
			foreach (ClipPlane clipPlane in view.GetClipPlanes())
			{
				clipPlane.Delete();
			}
		}
	}

	private void SetCamera(View view, Frame3d frame, double zoom, double fieldOfView)
	{
		ViewCamera viewCamera = new ViewCamera
		{
			View = view
		};
		viewCamera.Location = frame.GetOrigin();
		viewCamera.DirectionVector = frame.GetAxisX();
		viewCamera.UpVector = frame.GetAxisY();
		// A zoom of 0 or below is replaced by GetDefaultZoom.
		viewCamera.ZoomFactor = ((zoom > 0.0) ? zoom : ViewPresenter.GetDefaultZoom(frame.GetOrigin()));
		viewCamera.FieldOfView = fieldOfView;
		viewCamera.Modify();
		viewCamera.Modify();
	}

	private static double GetDefaultZoom(Point location)
	{
		// Uses the camera origin's distance from the model origin divided by 3421.4. For example,
		// (3421.4, 0, 0) gives 1. A zero or NaN result falls back to 25.
		double num = Math.Sqrt(Math.Pow(location.X, 2.0) + Math.Pow(location.Y, 2.0) + Math.Pow(location.Z, 2.0));
		double num2 = num / 3421.4;
		bool flag = !(num2 > 0.0);
		double result;
		if (flag)
		{
			result = 25.0;
		}
		else
		{
			result = num2;
		}
		return result;
	}

	private void ApplyTransparency(List<Identifier> identifiers)
	{
		bool flag = !identifiers.Any<Identifier>();
		if (!flag)
		{
			List<string> list = (from identifier in identifiers
			select identifier.GUID.ToString()).ToList<string>();
			List<ModelObject> modelObjects = this.model.FetchModelObjects(list, false);
			ModelObjectVisualization.SetTransparency(modelObjects, TemporaryTransparency.VISIBLE);
		}
	}

	private static void AddClipPlanes(View view, List<BoxCommentLocationModelClippingPlane> clippingPlanes)
	{
		// A null view or list, or an empty list, adds nothing. A plane whose location or direction
		// is not finite is skipped.
		bool flag = view == null || clippingPlanes == null;
		if (!flag)
		{
			bool flag2 = clippingPlanes.Count <= 0;
			if (!flag2)
			{
				foreach (BoxCommentLocationModelClippingPlane clippingPlane in clippingPlanes)
				{
					Vector32 location = clippingPlane.Location;
					bool flag3 = !location.IsFinite();
					if (!flag3)
					{
						location = clippingPlane.Direction;
						bool flag4 = location.IsFinite();
						if (flag4)
						{
							Vector32 internalPoint = UnitConverter.ToInternalPoint3D(clippingPlane.Location);
							// The converted location is remapped so that an internal (x, y, z)
							// becomes (x, −z, y).
							Point point = new Point(internalPoint.X, -internalPoint.Z, internalPoint.Y);
							Vector vector = ViewportExtensions.ToGeometryVector(clippingPlane.Direction);
							new ClipPlane
							{
								View = view,
								Location = point,
								UpVector = vector
							}.Insert();
						}
					}
				}
			}
		}
	}

	private static void ClearSelection()
	{
		// Selecting an empty list clears the current model selection.
		new ModelObjectSelector().Select(new System.Collections.ArrayList());
	}
}
