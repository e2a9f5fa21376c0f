/*
 * Implements a WPF user control that shows a change summary and serves it through the IDrawingView
 * and IViewModel contracts. The constructor creates the nested ViewModel as the control's
 * DataContext, and every member that needs state, such as Options, reaches it through
 * GetViewModel. BeginRefresh hands the control's three text blocks to the view model, makes
 * Options read-only and queues the view model's RefreshOnDispatcher on the thread pool with the
 * control's Dispatcher as its state. The Finished and Refreshed events and the routed and
 * completed handler lists each live in a delegate field updated by a compare-and-swap loop, so
 * concurrent subscribers don't overwrite each other's changes.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace ChangeSummary;

public sealed partial class ChangeSummaryView : UserControl, IDrawingView, IViewModel
{
    /// <summary>
    /// Multicast list changed only through AddRoutedHandler and RemoveRoutedHandler, which replace
    /// it atomically.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RoutedEventHandler routedHandler;

    /// <summary>
    /// Multicast list changed through AddCompletedHandler and RemoveCompletedHandler with the same
    /// atomic replace loop.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ActionHandler completedHandler;

    /// <summary>
    /// Backing field of the Finished event; RaiseFinished reads it once and invokes that snapshot.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ActionHandler finished;

    /// <summary>
    /// Backing field of the Refreshed event, updated only by its add and remove accessors.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EventHandler refreshed;

    public string Title => Resources.GetString(2141020954);

    public bool NextEnabled => false;

    /// <summary>
    /// Forwards to the ViewModel held in DataContext, so it throws if DataContext is null or holds
    /// another type.
    /// </summary>
    public DrawingPackage Options
    {
        get
        {
            return GetViewModel().Options;
        }
        set
        {
            GetViewModel().Options = value;
        }
    }

    public event ActionHandler Finished
    {
        add
        {
            // Takes a snapshot, builds a new combined list and installs it only if the field still
            // holds that snapshot; otherwise CompareExchange returns the newer list, which becomes
            // the next snapshot. If two threads add A and B at once, one exchange fails and
            // retries on the list that already holds the other, so both handlers survive.
            ActionHandler handler = this.finished;
            ActionHandler previous;
            do
            {
                previous = handler;
                ActionHandler combined = (ActionHandler)Delegate.Combine(previous, value);
                handler = Interlocked.CompareExchange(ref this.finished, combined, previous);
            }
            while ((object)handler != previous);
        }
        remove
        {
            // Same retry loop for removal; removing a handler that isn't subscribed leaves the
            // list unchanged, so the first exchange succeeds and the loop ends after one pass.
            ActionHandler handler = this.finished;
            ActionHandler previous;
            do
            {
                previous = handler;
                ActionHandler remaining = (ActionHandler)Delegate.Remove(previous, value);
                handler = Interlocked.CompareExchange(ref this.finished, remaining, previous);
            }
            while (handler != previous);
        }
    }

    public event EventHandler Refreshed
    {
        add
        {
            // Identical compare-and-swap pattern to Finished, applied to the refreshed field.
            EventHandler eventHandler = this.refreshed;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler eventHandler3 = (EventHandler)Delegate.Combine(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref this.refreshed, eventHandler3, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }
        remove
        {
            EventHandler eventHandler = this.refreshed;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler eventHandler3 = (EventHandler)Delegate.Remove(eventHandler2, value);
                eventHandler = Interlocked.CompareExchange(ref this.refreshed, eventHandler3, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }
    }

    public ChangeSummaryView()
    {
        // The view model is set before InitializeComponent, so DataContext already holds it while
        // the component initializes.
        SetViewModel(new ViewModel());
        InitializeComponent();
    }

    public bool IsCancelEnabled()
    {
        return false;
    }

    public void AddRoutedHandler(RoutedEventHandler handler)
    {
        // Lock-free add: retries until the combined list is installed over an unchanged snapshot;
        // adding null leaves the list as it was.
        RoutedEventHandler current = this.routedHandler;
        RoutedEventHandler previous;
        do
        {
            previous = current;
            RoutedEventHandler combined = (RoutedEventHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref this.routedHandler, combined, previous);
        }
        while ((object)current != previous);
    }

    public void RemoveRoutedHandler(RoutedEventHandler handler)
    {
        // Lock-free remove with the same retry; removing the last handler leaves the field null.
        RoutedEventHandler current = this.routedHandler;
        RoutedEventHandler previous;
        do
        {
            previous = current;
            RoutedEventHandler remaining = (RoutedEventHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.routedHandler, remaining, previous);
        }
        while ((object)current != previous);
    }

    public void AddCompletedHandler(ActionHandler handler)
    {
        ActionHandler current = this.completedHandler;
        ActionHandler previous;
        do
        {
            previous = current;
            ActionHandler combined = (ActionHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref this.completedHandler, combined, previous);
        }
        while ((object)current != previous);
    }

    public void RemoveCompletedHandler(ActionHandler handler)
    {
        ActionHandler current = this.completedHandler;
        ActionHandler previous;
        do
        {
            previous = current;
            ActionHandler remaining = (ActionHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.completedHandler, remaining, previous);
        }
        while ((object)current != previous);
    }

    public void NoOpLoaded()
    {
    }

    public void BeginRefresh()
    {
        // The text blocks must be handed over before the work is queued, because BuildSummary
        // dereferences all three and throws if any is null.
        GetViewModel().AddTb = addTextBlock;
        GetViewModel().DeleteTb = deleteTextBlock;
        GetViewModel().UpdateTb = updateTextBlock;
        // Options is made read-only before the background work starts; OnCheckBoxChanged can
        // change this later.
        Options.SetIsReadOnly(true);
        // RefreshOnDispatcher runs on a pool thread and receives the control's Dispatcher as its
        // state object.
        ThreadPool.QueueUserWorkItem(GetViewModel().RefreshOnDispatcher, base.Dispatcher);
    }

    public ViewModel GetViewModel()
    {
        // Returns null when DataContext is null and throws InvalidCastException if it holds
        // something other than a ViewModel.
        return (ViewModel)base.DataContext;
    }

    public void SetViewModel(ViewModel viewModel)
    {
        base.DataContext = viewModel;
    }

    private void OnCheckBoxChanged(object sender, RoutedEventArgs e)
    {
        // Checked makes Options read-only, unchecked makes it editable, and the indeterminate
        // state (IsChecked null) falls back to read-only.
        if (sender is CheckBox checkBox && Options != null)
        {
            if (checkBox.IsChecked.HasValue)
            {
                Options.SetIsReadOnly(checkBox.IsChecked.Value);
            }
            else
            {
                Options.SetIsReadOnly(true);
            }
        }
    }

    public void NoOpRefresh()
    {
    }

    public void RaiseFinished()
    {
        // Reading the field into a local first means a concurrent removal that sets it to null
        // after the check cannot cause a NullReferenceException.
        ActionHandler handler = this.finished;
        if (handler != null)
        {
            handler();
        }
    }
}
