/*
 * Declares a generic view manager: get a view, update it with refresh arguments, select items by
 * identifier, and set its orientation.
 */
using System.Collections.Generic;
using PluginCore.RPC.Models;

namespace PluginCore.Interfaces
{
	internal interface IViewManager<TView, TIdentifier>
	{
		TView GetView();

		void UpdateView(TView view, RefreshCellArgs<TIdentifier> args);

		void SetSelection(ICollection<TIdentifier> args);

		void SetOrientation(TView view);
	}
}
