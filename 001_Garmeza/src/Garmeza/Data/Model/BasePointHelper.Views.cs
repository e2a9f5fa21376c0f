using System.Collections.Generic;
using Tekla.Structures.Model.UI;

public static partial class BasePointHelper
{
	/// <summary>All model views of the open model (Tekla's view list; the model argument names the model they belong to).</summary>
	public static IEnumerable<View> GetAllViews(Tekla.Structures.Model.Model model)
	{
		ModelViewEnumerator views = ViewHandler.GetAllViews();
		while (views.MoveNext())
		{
			View view = views.Current;
			if (view != null)
			{
				yield return view;
			}
		}
	}

	/// <summary>The model views that are open on the screen.</summary>
	public static IEnumerable<View> GetViews(Tekla.Structures.Model.Model model)
	{
		foreach (View view in GetAllViews(model))
		{
			if (view.IsVisible())
			{
				yield return view;
			}
		}
	}
}
