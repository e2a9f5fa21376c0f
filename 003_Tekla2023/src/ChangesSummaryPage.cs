/*
 * Builds a three-part summary of changes in WPF TextBlocks: one for added items, one for updated
 * items and one for deleted items. The host must call __n97c65110dfcba1f656aa96ce first. It hands
 * the page's three TextBlocks to the view model, calls Options.mdo(true) and queues the view
 * model's worker on the thread pool with the page's Dispatcher as its state. That worker passes
 * RefreshSummary and the dispatcher to a base-class helper, then calls a base-class notifier with
 * names from the string table. The page's Options property forwards to the view model's field, so
 * both sides share one object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace a
{
  public partial class ChangesSummaryPage : System.Windows.Controls.UserControl, lb, IChangeNotifier
  {
    /// <summary>
    /// Handlers added through AddClick, invoked by ForwardRoutedEvent; null while nothing is
    /// attached.
    /// </summary>
    private System.Windows.RoutedEventHandler routedHandlers;
    /// <summary>
    /// Handlers added through AddSyncCompleted; nothing on this page invokes them.
    /// </summary>
    private aql actionHandlers;
    
    /// <summary>
    /// Backing list for the dje_qHKEWCJZQX2JWLNYDA5WBTAHD43_ejd event, invoked by
    /// __n5b0f75f1e41866145c9ba6ce.
    /// </summary>
    private aql requestHandlers;
    /// <summary>
    /// Backing list for the dje_q67MPCCA6S8SZ6TT3U7R6BK2CUX_ejd event.
    /// </summary>
    private EventHandler changeHandlers;
    
    /// <summary>
    /// The view model is assigned before InitializeComponent, so GetViewModel and the Options
    /// property already work while the XAML loads.
    /// </summary>
    public ChangesSummaryPage()
    {
        this.SetViewModel(new ChangesSummaryViewModel());
        this.InitializeComponent();
    }

    public void __n6d25f604a44cd2bb69c04e7e()
    {}
    
    public void __n4f53ae9806866fabed97fe0c()
    {}
    
    /// <summary>
    /// The title text comes from the string table rather than a literal.
    /// </summary>
    public string Title {
      get {
          return StringTable.GetString(-811331622);
      }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool __n37927620b89cfe27700ce240()
    {
        return false;
    }

    /// <summary>
    /// Fixed at false, so this page never reports a next step as available.
    /// </summary>
    public bool NextEnabled {
      get {
          return false;
      }
    }
    
    /// <summary>
    /// Pure pass-through to the view model, so the page and RefreshSummary read and write the same
    /// options object.
    /// </summary>
    public dje_q933EVDC8KF6HASYSXQZCQX646XP2BWJBL6CWGTTGBQWXG6828AXGVNZDU4Y7BJ7N2DYKTP96CEYJX6SHLRK2EAC6LGLMH7S2YL6WHP2_ejd Options {
      get {
          return this.GetViewModel().Options;
      }

      set {
          this.GetViewModel().Options = value;
      }
    }
    
    /// <summary>
    /// A plain cast of DataContext: it gives null when DataContext is null and throws
    /// InvalidCastException if something else has replaced it.
    /// </summary>
    public ChangesSummaryViewModel GetViewModel()
    {
        return ((ChangesSummaryViewModel)(this.DataContext));
    }

    public void SetViewModel(ChangesSummaryViewModel viewModel)
    {
        this.DataContext = viewModel;
    }

    /// <summary>
    /// Lock-free subscription: the loop reads the list, builds the combined delegate and publishes
    /// it only if the field still holds what was read; otherwise it retries with the newer value,
    /// so concurrent callers do not lose each other's handlers.
    /// </summary>
    public void AddClick(System.Windows.RoutedEventHandler handler)
    {
        System.Windows.RoutedEventHandler current = this.routedHandlers;
        System.Windows.RoutedEventHandler previous;
        do {
            previous = current;
          System.Windows.RoutedEventHandler combined = (System.Windows.RoutedEventHandler)System.Delegate.Combine(previous, handler);
          current = System.Threading.Interlocked.CompareExchange(ref this.routedHandlers, combined, previous);
        }
        while (((object)current != (object)previous));
    }

    /// <summary>
    /// Same compare-and-exchange loop as AddClick; Delegate.Remove leaves the list unchanged for a
    /// handler that is not present and yields null once the last one is removed.
    /// </summary>
    public void RemoveClick(System.Windows.RoutedEventHandler handler)
    {
        System.Windows.RoutedEventHandler current = this.routedHandlers;
        System.Windows.RoutedEventHandler previous;
        do {
            previous = current;
          System.Windows.RoutedEventHandler remaining = (System.Windows.RoutedEventHandler)System.Delegate.Remove(previous, handler);
          current = System.Threading.Interlocked.CompareExchange(ref this.routedHandlers, remaining, previous);
        }
        while (((object)current != (object)previous));
    }

    /// <summary>
    /// Uses the same retrying compare-and-exchange pattern as AddClick, but on the action-handler
    /// list.
    /// </summary>
    public void AddSyncCompleted(aql handler)
    {
        aql current = this.actionHandlers;
        aql previous;
        do {
            previous = current;
          aql combined = (aql)System.Delegate.Combine(previous, handler);
          current = System.Threading.Interlocked.CompareExchange(ref this.actionHandlers, combined, previous);
        }
        while (((object)current != (object)previous));
    }

    /// <summary>
    /// Mirror of AddSyncCompleted; removing the only handler leaves the field null.
    /// </summary>
    public void RemoveSyncCompleted(aql handler)
    {
        aql current = this.actionHandlers;
        aql previous;
        do {
            previous = current;
          aql remaining = (aql)System.Delegate.Remove(previous, handler);
          current = System.Threading.Interlocked.CompareExchange(ref this.actionHandlers, remaining, previous);
        }
        while (((object)current != (object)previous));
    }

    /// <summary>
    /// This call wires the TextBlocks before the work is queued. RefreshSummary clears and fills
    /// AddTb, UpdateTb and DeleteTb, so running it before they are set would hit null blocks.
    /// </summary>
    public void __n97c65110dfcba1f656aa96ce()
    {
        this.GetViewModel().AddTb = this.AddTextBlock;
        this.GetViewModel().DeleteTb = this.DeleteTextBlock;
        this.GetViewModel().UpdateTb = this.UpdateTextBlock;
        // Resets the option flag to true before each rebuild, the same value OnCheckBoxChanged
        // uses for an indeterminate box.
        this.Options.mdo(true);
        // The Dispatcher is passed as the work item's state; the view model's worker casts it back
        // and uses it to get RefreshSummary run.
        System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.GetViewModel().__n97c65110dfcba1f656aa96ce), this.Dispatcher);
    }

    /// <summary>
    /// The list is copied to a local first, so a removal on another thread between the null check
    /// and the call cannot turn the invocation into a null call.
    /// </summary>
    private void ForwardRoutedEvent(object sender, System.Windows.RoutedEventArgs e)
    {
        System.Windows.RoutedEventHandler handler = this.routedHandlers;
        if ((handler == null)) {
            return;
        }
        handler(sender, e);
    }

    /// <summary>
    /// Click handler that simply raises the request event through __n5b0f75f1e41866145c9ba6ce.
    /// </summary>
    private void OnRequestClicked(object sender, System.Windows.RoutedEventArgs e)
    {
        this.__n5b0f75f1e41866145c9ba6ce();
    }

    /// <summary>
    /// Changes apply only when Options exists. A checked or unchecked box passes its state to mdo,
    /// and an indeterminate box (IsChecked null) counts as true.
    /// </summary>
    private void OnCheckBoxChanged(object sender, System.Windows.RoutedEventArgs e)
    {
        System.Windows.Controls.CheckBox checkBox = sender as System.Windows.Controls.CheckBox;
        if ((this.Options != null)) {
            System.Nullable<bool> isChecked = checkBox.IsChecked;
            if (isChecked.HasValue) {
                this.Options.mdo(isChecked.Value);
                return;
            }
          this.Options.mdo(true);
        }
    }

    /// <summary>
    /// The event uses explicit accessors over requestHandlers with the same compare-and-exchange
    /// loops as the Add/Remove methods.
    /// </summary>
    public event aql dje_qHKEWCJZQX2JWLNYDA5WBTAHD43_ejd
    {
      add
      {
          aql current = this.requestHandlers;
          aql previous;
          do {
              previous = current;
            aql combined = (aql)System.Delegate.Combine(previous, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.requestHandlers, combined, previous);
          }
          while (((object)current != (object)previous));
      }

      remove
      {
          aql current = this.requestHandlers;
          aql previous;
          do {
              previous = current;
            aql remaining = (aql)System.Delegate.Remove(previous, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.requestHandlers, remaining, previous);
          }
          while (((object)current != (object)previous));
      }
    }

    /// <summary>
    /// Explicit accessors over changeHandlers, using the same lock-free combine and remove loops.
    /// </summary>
    public event System.EventHandler dje_q67MPCCA6S8SZ6TT3U7R6BK2CUX_ejd
    {
      add
      {
          System.EventHandler current = this.changeHandlers;
          System.EventHandler previous;
          do {
              previous = current;
            System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.changeHandlers, combined, previous);
          }
          while (((object)current != (object)previous));
      }

      remove
      {
          System.EventHandler current = this.changeHandlers;
          System.EventHandler previous;
          do {
              previous = current;
            System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(previous, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.changeHandlers, remaining, previous);
          }
          while (((object)current != (object)previous));
      }
    }

    /// <summary>
    /// Copies the list to a local before the null check, so a concurrent unsubscribe cannot cause a
    /// null invocation; with no subscribers it does nothing.
    /// </summary>
    public void __n5b0f75f1e41866145c9ba6ce()
    {
        aql handler = this.requestHandlers;
        if ((handler == null)) {
            return;
        }
        handler();
    }
    
    /// <summary>
    /// Holds the three TextBlocks and the shared options. Its worker fills the blocks through
    /// RefreshSummary, and each Visible flag reports whether its block received any content.
    /// </summary>
    public sealed class ChangesSummaryViewModel : yc, IChangeNotifier
    {
        private System.Windows.Controls.TextBlock addTb;
        
        private System.Windows.Controls.TextBlock updateTb;
        
        private System.Windows.Controls.TextBlock deleteTb;
        
        private dje_q933EVDC8KF6HASYSXQZCQX646XP2BWJBL6CWGTTGBQWXG6828AXGVNZDU4Y7BJ7N2DYKTP96CEYJX6SHLRK2EAC6LGLMH7S2YL6WHP2_ejd options;
        
        /// <summary>
        /// True only when the block is set and holds at least one inline. An empty or cleared block
        /// reads as hidden.
        /// </summary>
        public bool UpdateVisible {
            get {
                if (this.UpdateTb != null)
                {
                  return UpdateTb?.Inlines.Count > 0;
                }
                else
                {
                  return false;
                }
            }
        }
        
        public bool DeleteVisible {
            get {
                if (this.DeleteTb != null)
                {
                  return DeleteTb?.Inlines.Count > 0;
                }
                else
                {
                  return false;
                }
            }
        }
        
        public bool AddVisible {
            get {
                if (this.AddTb != null)
                {
                  return AddTb?.Inlines.Count > 0;
                }
                else
                {
                  return false;
                }
            }
        }

        /// <summary>
        /// Assigning the same block again is ignored. A new block triggers two notifier calls, and
        /// the second name matches one the worker raises after each refresh.
        /// </summary>
        public System.Windows.Controls.TextBlock AddTb {
            get {
                return this.addTb;
            }
            set {
                if ((this.addTb == value)) {
                    return;
                }
                this.addTb = value;
                this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331918));
                this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331930));
            }
        }
        
        /// <summary>
        /// Same pattern as AddTb: the second notifier name is also raised by the worker after a
        /// refresh.
        /// </summary>
        public System.Windows.Controls.TextBlock UpdateTb {
            get {
                return this.updateTb;
            }
            set {
                if ((this.updateTb == value)) {
                    return;
                }
                this.updateTb = value;
                this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331759));
                this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331770));
            }
        }

        /// <summary>
        /// Same pattern as AddTb; -811331741 is raised again by the worker after a refresh.
        /// </summary>
        public System.Windows.Controls.TextBlock DeleteTb {
            get {
                return this.deleteTb;
            }
            set {
                if ((this.deleteTb == value))
                {
                  return;
                }
                this.deleteTb = value;
                this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331726));
                this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331741));
            }
        }
        
        public dje_q933EVDC8KF6HASYSXQZCQX646XP2BWJBL6CWGTTGBQWXG6828AXGVNZDU4Y7BJ7N2DYKTP96CEYJX6SHLRK2EAC6LGLMH7S2YL6WHP2_ejd Options {
            get {
                return this.options;
            }
            set {
                this.options = value;
            }
        }
        
        /// <summary>
        /// Runs on a thread-pool thread. RefreshSummary edits TextBlock inlines, which WPF allows
        /// only on the owning thread, so the dispatcher goes with the action to the base helper.
        /// </summary>
        internal override void __n97c65110dfcba1f656aa96ce(object state)
        {
            System.Windows.Threading.Dispatcher dispatcher = ((System.Windows.Threading.Dispatcher)(state));
            this.__n808d6bc1c3994d88aaba9145(dispatcher, new System.Action(this.RefreshSummary));
            // These are the second names raised by the AddTb, DeleteTb and UpdateTb setters,
            // repeated after the content changes.
            this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331930));
            this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331741));
            this.__n11e394b7e61acf95d5c794b1(StringTable.GetString(-811331770));
        }
        
        /// <summary>
        /// Adds the text as one Run, wrapped in Bold when requested, then optionally a LineBreak so
        /// the next call starts on its own line.
        /// </summary>
        private void AppendInline(System.Windows.Controls.TextBlock textBlock, string text, bool lineBreak, bool bold)
        {
            if (bold) {
                textBlock.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(text)));
            }
            else {
                textBlock.Inlines.Add(new System.Windows.Documents.Run(text));
            }
            if (lineBreak) {
                textBlock.Inlines.Add(new System.Windows.Documents.LineBreak());
            }
        }
        
        /// <summary>
        /// Rebuilds all three blocks from Options in three passes: the main entry, then the plans
        /// in mbz, then the items in mbw. Each non-empty group gets a bold header line followed by
        /// its joined text.
        /// </summary>
        private void RefreshSummary()
        {
            AddTb.Inlines.Clear();
            UpdateTb.Inlines.Clear();
            DeleteTb.Inlines.Clear();
            // The file lookup is used only when mce exists, HasBoxPage is set and mcf has at least
            // one file.
            bool hasBoxFiles = this.Options.mce != null && this.Options.mce.HasBoxPage && this.Options.mcf.Any();
            Dictionary<string, string> filePaths = new Dictionary<string, string>();
            if (hasBoxFiles) {
                // Maps each file's ExternalID to its Path, a separator and its Name. ToDictionary
                // throws if two files share an ExternalID.
                filePaths = this.Options.mcf.ToDictionary(file => file.ExternalID, file => file.Path + StringTable.GetString(-811280490) + file.Name);
            }
            if (this.Options.mbp) {
                string existingId = amn.jvg(this.Options);
                // The location suffix is built only when the lookup holds an entry under the empty
                // key; otherwise it is left empty.
                string location = !hasBoxFiles || !filePaths.ContainsKey(string.Empty) ? string.Empty : StringTable.GetString(-811331809) + filePaths[string.Empty];
                // When mbr has a value, the entry goes to AddTb if jvg found no existing id and to
                // UpdateTb if it did. With no mbr but an existing id, it goes to DeleteTb instead.
                if (this.Options.mbr.HasValue) {
                    string name = ant.jzx(this.Options.mbk, this.Options.mbr)?.Name;
                    this.AppendInline(((existingId == null) ? this.AddTb : this.UpdateTb), StringTable.GetString(-811331838), true, true);
                    this.AppendInline(((existingId == null) ? this.AddTb : this.UpdateTb), (name + location), true, false);
                }
                else if ((existingId != null)) {
                    this.AppendInline(this.DeleteTb, StringTable.GetString(-811331788), true, true);
                    if ((location != null)) {
                        this.AppendInline(this.DeleteTb, location, true, false);
                    }
                }
            }
            // Only plans whose meb is null are listed. Each one is appended with a trailing
            // separator.
            StringBuilder newPlans = new StringBuilder();
            foreach (dje_q933EVDC8KF6HASYSXQZCQX646XP2BWJBL6CWGTTGBQWXG6828AXGVNZDU4Y7BJ7N2DYKTP96CEYJX6SHLRK2EAC6LGLMH7S2YL6WHP2_ejd.awu plan in this.Options.mbz)
            {
                if ((plan.meb == null))
                {
                  newPlans.Append(plan.mec + StringTable.GetString(-811278221));
                }
            }
            if ((newPlans.Length > 0))
            {
                this.AppendInline(this.AddTb, StringTable.GetString(-811331777), true, true);
                // Cuts the final two characters from the joined text before showing it.
                this.AppendInline(this.AddTb, newPlans.ToString(0, (newPlans.Length - 2)), true, false);
            }
            // One header string is shared by the added, updated and deleted item groups below.
            string relatedHeader = StringTable.GetString(-811331795);
            StringBuilder updatedItems = new StringBuilder();
            StringBuilder addedItems = new StringBuilder();
            StringBuilder deletedItems = new StringBuilder();
            foreach (dje_q933EVDC8KF6HASYSXQZCQX646XP2BWJBL6CWGTTGBQWXG6828AXGVNZDU4Y7BJ7N2DYKTP96CEYJX6SHLRK2EAC6LGLMH7S2YL6WHP2_ejd.dje_q2A9HWYZ95TFJ3TLP9NFZ78VVUGXL2ARQ9EE7UNHF89LRNTBBF53Q_ejd item in this.Options.mbw)
            {
              string entry;
              // An item gets the file path added only when its mep matches a key in the file
              // lookup; otherwise just its name and separator are used.
              if (hasBoxFiles && filePaths.ContainsKey(item.mep))
              {
                entry = item.Name + StringTable.GetString(-811331809) + filePaths[item.mep] + StringTable.GetString(-811331629);
              }
              else
              {
                entry = item.Name + StringTable.GetString(-811278221);
              }
              // Values of mem other than New, Update and Delete fall through the switch, so such
              // items appear nowhere.
              switch (item.mem)
              {
                case dje_q933EVDC8KF6HASYSXQZCQX646XP2BWJBL6CWGTTGBQWXG6828AXGVNZDU4Y7BJ7N2DYKTP96CEYJX6SHLRK2EAC6LGLMH7S2YL6WHP2_ejd.dje_q2A9HWYZ95TFJ3TLP9NFZ78VVUGXL2ARQ9EE7UNHF89LRNTBBF53Q_ejd.dje_qUGEP3T23YPLLMHHRMY57KCJPDKXP5E2X2AB9AXG2GMKWJSXXKPSA_ejd.New:
                  addedItems.Append(entry);
                  break;
                case dje_q933EVDC8KF6HASYSXQZCQX646XP2BWJBL6CWGTTGBQWXG6828AXGVNZDU4Y7BJ7N2DYKTP96CEYJX6SHLRK2EAC6LGLMH7S2YL6WHP2_ejd.dje_q2A9HWYZ95TFJ3TLP9NFZ78VVUGXL2ARQ9EE7UNHF89LRNTBBF53Q_ejd.dje_qUGEP3T23YPLLMHHRMY57KCJPDKXP5E2X2AB9AXG2GMKWJSXXKPSA_ejd.Update:
                  updatedItems.Append(entry);
                  break;
                case dje_q933EVDC8KF6HASYSXQZCQX646XP2BWJBL6CWGTTGBQWXG6828AXGVNZDU4Y7BJ7N2DYKTP96CEYJX6SHLRK2EAC6LGLMH7S2YL6WHP2_ejd.dje_q2A9HWYZ95TFJ3TLP9NFZ78VVUGXL2ARQ9EE7UNHF89LRNTBBF53Q_ejd.dje_qUGEP3T23YPLLMHHRMY57KCJPDKXP5E2X2AB9AXG2GMKWJSXXKPSA_ejd.Delete:
                  deletedItems.Append(entry);
                  break;
              }
            }
            // Each group is written only if it collected text, which keeps empty blocks free of
            // inlines so their Visible flags stay false.
            if ((addedItems.Length > 0))
            {
                this.AppendInline(this.AddTb, relatedHeader, true, true);
                this.AppendInline(this.AddTb, addedItems.ToString(0, (addedItems.Length - 2)), true, false);
            }
            if ((updatedItems.Length > 0)) {
                this.AppendInline(this.UpdateTb, relatedHeader, true, true);
                this.AppendInline(this.UpdateTb, updatedItems.ToString(0, (updatedItems.Length - 2)), true, false);
            }
            if ((deletedItems.Length > 0)) {
                this.AppendInline(this.DeleteTb, relatedHeader, true, true);
                this.AppendInline(this.DeleteTb, deletedItems.ToString(0, (deletedItems.Length - 2)), true, false);
            }
        }
    }
  }
}
