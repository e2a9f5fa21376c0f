using System;
using System.Windows.Threading;

namespace Wizard
{
    /// <summary>
    /// A step page of the export wizard over ExportOptions (WizardControl.steps): the wizard hands each page the
    /// shared options and shows the current page's title and Next button.
    /// </summary>
    public interface IExportPage
    {
        ExportOptions Options { get; set; }

        string Title { get; }

        bool NextEnabled { get; }
    }

    /// <summary>A page or view model of the export wizard whose state (Next enabled, loaded lists) changes.</summary>
    public interface INotifyStateChanged
    {
    }

    /// <summary>A request of a wizard page to its wizard (export now, save the page, close).</summary>
    public delegate void ExportRequestHandler();

    /// <summary>
    /// Base of the view models of the export wizard pages, over the built <see cref="ViewModelBase"/>: the work that a
    /// page starts on a pool thread with its window's dispatcher as the state, and the dispatcher call of its results.
    /// </summary>
    public abstract class ObservableBase : ViewModelBase
    {
        internal virtual void Load(object state)
        {
        }

        protected void InvokeOnUi(Dispatcher dispatcher, Action action)
        {
            RunOnDispatcher(dispatcher, action);
        }
    }
}
