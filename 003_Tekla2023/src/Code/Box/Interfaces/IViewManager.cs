/*
 * Declares an internal generic contract for getting, updating, orienting and selecting within a
 * view, with the view and identifier types chosen by the implementer.
 */
using System.Collections.Generic;

namespace PluginCore.Interfaces
{
    interface IViewManager<TView, TIdentifier>
    {
        TView GetView();
        void UpdateView(TView view, ViewUpdateArgs<TIdentifier> args);
        void SetSelection(ICollection<TIdentifier> args);
        void SetOrientation(TView view);

    }
}
