/*
 * A WPF user control that shows a summary of pending changes in three TextBlocks: one for added
 * items, one for updated and one for deleted. Its nested ChangeSummaryModel is the DataContext and
 * owns both the TextBlocks and the Options object the summary is read from.
 * __nee1c956a0b1dda5ba8426868 hands the control's TextBlocks to the model, calls Options.raw(true)
 * and queues the model's worker on the thread pool with the control's Dispatcher as state. The
 * worker passes the dispatcher and BuildSummary to the inherited __n6ec25ae134af501d2db1c6ac, and
 * BuildSummary rebuilds the inlines of all three blocks. Click handlers and axt handlers are kept
 * in delegate fields that are updated with compare-and-swap loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace a
{
    public sealed partial class dje_qL8AWRPNVJP2EAXY94MHML4Q54EK5QQZ6XPR6FXX2MGFKTUPCC78GLTD4REFDBZ6GS4R6UGE6ESCKV936LZTCFB3Q3HEH8B7T4BAQJDA_ejd : UserControl, aoe, auo
    {
        /// <summary>
        /// Invocation list of click handlers; AddClick and RemoveClick change it, and OnRoutedEvent
        /// invokes it with the original sender and arguments.
        /// </summary>
        private RoutedEventHandler routedHandlers;
        
        /// <summary>
        /// Invocation list of parameterless axt handlers, changed by AddSyncCompleted and
        /// RemoveSyncCompleted with the same compare-and-swap pattern.
        /// </summary>
        private axt actionHandlers;
        
        public dje_qL8AWRPNVJP2EAXY94MHML4Q54EK5QQZ6XPR6FXX2MGFKTUPCC78GLTD4REFDBZ6GS4R6UGE6ESCKV936LZTCFB3Q3HEH8B7T4BAQJDA_ejd()
        {
            // The model is set before InitializeComponent, so GetViewModel returns it from the
            // start and bindings created while the XAML loads resolve against it.
            SetViewModel(new ChangeSummaryModel());
            
            InitializeComponent();
        }
        
        public void __n36d46b6bcacd023fa14643bd()
        {
        }
        
        public void __nd46956cb6753db69754519aa()
        {
        }
        
        public string Title
        {
            get
            {
                // The title text is looked up in the string table by a numeric id instead of being
                // a literal.
                return StringTable.GetString(-822506303);
            }
        }
        
        public bool __n2c32810a4bafe4704005a507()
        {
            return false;
        }
        
        public bool NextEnabled
        {
            get
            {
                return false;
            }
        }
        
        public dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd Options
        {
            get
            {
                // Forwards to the model, so it throws if DataContext has been set to null or to
                // another type.
                return GetViewModel().Options;
            }
            set
            {
                ChangeSummaryModel context = GetViewModel();
                dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd options = value;
                context.Options = options;
            }
        }
        
        public ChangeSummaryModel GetViewModel()
        {
            // A direct cast: a null DataContext yields null, and any other type throws
            // InvalidCastException.
            return (ChangeSummaryModel)DataContext;
        }
        
        public void SetViewModel(ChangeSummaryModel context)
        {
            this.DataContext = context;
        }
        
        /// <summary>
        /// Adds a handler without a lock, which keeps concurrent registrations from losing each
        /// other.
        /// </summary>
        public void AddClick(RoutedEventHandler handler)
        {
            RoutedEventHandler current = routedHandlers;
            RoutedEventHandler previous;
            do
            {
                previous = current;
                RoutedEventHandler combined = (RoutedEventHandler)System.Delegate.Combine(previous, handler);
                // CompareExchange installs the combined list only if the field still holds the
                // snapshot that was read. For example, if another thread adds handler B between
                // the read and the exchange, the call returns the list containing B, the loop sees
                // a mismatch and recombines on top of it. Delegates are immutable, so Combine
                // always builds a new list and never changes the shared one in place.
                current = System.Threading.Interlocked.CompareExchange(ref this.routedHandlers, combined, previous);
            }
            while ((object)current != (object)previous);
        }
        
        public void RemoveClick(RoutedEventHandler handler)
        {
            RoutedEventHandler current = routedHandlers;
            RoutedEventHandler previous;
            do
            {
                previous = current;
                RoutedEventHandler combined = (RoutedEventHandler)System.Delegate.Remove(previous, handler);
                // Same retry loop as AddClick. Delegate.Remove drops the last occurrence of the
                // handler, returns the list unchanged if the handler is absent, and yields null
                // when the last handler is removed.
                current = System.Threading.Interlocked.CompareExchange(ref this.routedHandlers, combined, previous);
            }
            while ((object)current != (object)previous);
        }
        
        public void AddSyncCompleted(axt handler)
        {
            axt current = actionHandlers;
            axt previous;
            do
            {
                previous = current;
                axt combined = (axt)System.Delegate.Combine(previous, handler);
                // Same lock-free combine-and-retry loop, applied to the axt list.
                current = System.Threading.Interlocked.CompareExchange(ref this.actionHandlers, combined, previous);
            }
            while ((object)current != (object)previous);
        }
        
        public void RemoveSyncCompleted(axt handler)
        {
            axt current = actionHandlers;
            axt previous;
            do
            {
                previous = current;
                axt combined = (axt)System.Delegate.Remove(previous, handler);
                // Mirrors RemoveClick for the axt list.
                current = System.Threading.Interlocked.CompareExchange(ref this.actionHandlers, combined, previous);
            }
            while ((object)current != (object)previous);
        }
        
        /// <summary>
        /// Raised by __nd43b55111f5ae0f8e6ed0e29, which OnActionRequested calls.
        /// </summary>
        public event axt dje_qCKDLZV4UA7H3ZSY7ZNRW4BW5AW_ejd;
        
        public event EventHandler dje_qFWQLD3A4FY8WA7FM4CAKLT9WFX_ejd;
        
        /// <summary>
        /// BuildSummary dereferences all three TextBlocks without null checks, so they must be
        /// handed to the model before the work item is queued.
        /// </summary>
        public void __nee1c956a0b1dda5ba8426868()
        {
            ChangeSummaryModel context = GetViewModel();
            context.AddTb = addTextBlock;
            GetViewModel().DeleteTb = deleteTextBlock;
            GetViewModel().UpdateTb = updateTextBlock;
            Options.raw(true);
            // The worker runs on a pool thread. BuildSummary edits TextBlock inlines, and WPF only
            // allows that on the thread that owns them, so the control's Dispatcher travels with
            // the work item as its state.
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetViewModel().__nee1c956a0b1dda5ba8426868), this.Dispatcher);
        }
        
        public void __nd43b55111f5ae0f8e6ed0e29()
        {
            // Copying the event field to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            axt handler = this.dje_qCKDLZV4UA7H3ZSY7ZNRW4BW5AW_ejd;
            if (handler != null)
            {
                handler();
            }
        }
        
        /// <summary>
        /// View model that holds the three TextBlocks and Options. Each visibility flag is derived
        /// from whether its TextBlock currently has any inlines.
        /// </summary>
        public sealed class ChangeSummaryModel : bjh, auo
        {
            public bool UpdateVisible
            {
                get
                {
                    // True only when an update block is set and BuildSummary added at least one
                    // inline to it. For example, no updated items and no update heading means
                    // Count is 0, so the flag is false.
                    if ((UpdateTb != null))
                    {
                        System.Windows.Controls.TextBlock updateTb = UpdateTb;
                        if ((updateTb != null))
                        {
                            return (updateTb.Inlines.Count > 0);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            
            public bool DeleteVisible
            {
                get
                {
                    // Same rule for the delete block: a missing block or an empty inline
                    // collection reads as not visible.
                    System.Windows.Controls.TextBlock deleteTb = DeleteTb;
                    if ((deleteTb != null))
                    {
                        return (deleteTb.Inlines.Count > 0);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            
            public bool AddVisible
            {
                get
                {
                    // Same rule for the add block.
                    System.Windows.Controls.TextBlock addTb = AddTb;
                    if ((addTb != null))
                    {
                        return (addTb.Inlines.Count > 0);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            
            private System.Windows.Controls.TextBlock addTextBlock;
            
            public System.Windows.Controls.TextBlock AddTb
            {
                get
                {
                    return addTextBlock;
                }
                set
                {
                    // Assigning the same instance again returns early, so the calls below run only
                    // on an actual change.
                    if (addTextBlock == value) return;
                    addTextBlock = value;
                    // Passes two string-table names to the inherited __n4e27afe3371791e03091befd.
                    // The second id is one the worker passes again after building.
                    __n4e27afe3371791e03091befd(StringTable.GetString(-822505575));
                    __n4e27afe3371791e03091befd(StringTable.GetString(-822506387));
                }
            }
            
            private System.Windows.Controls.TextBlock updateTextBlock;
            
            public System.Windows.Controls.TextBlock UpdateTb
            {
                get
                {
                    return updateTextBlock;
                }
                set
                {
                    if (updateTextBlock == value) return;
                    updateTextBlock = value;
                    // Same pattern for the update block. Its second id, -822506419, recurs in the
                    // worker.
                    __n4e27afe3371791e03091befd(StringTable.GetString(-822506374));
                    __n4e27afe3371791e03091befd(StringTable.GetString(-822506419));
                }
            }
            
            private System.Windows.Controls.TextBlock deleteTextBlock;
            
            public System.Windows.Controls.TextBlock DeleteTb
            {
                get
                {
                    return deleteTextBlock;
                }
                set
                {
                    if (deleteTextBlock == value) return;
                    deleteTextBlock = value;
                    // Same pattern for the delete block. Its second id, -822506456, recurs in the
                    // worker.
                    __n4e27afe3371791e03091befd(StringTable.GetString(-822506407));
                    __n4e27afe3371791e03091befd(StringTable.GetString(-822506456));
                }
            }
            
            /// <summary>
            /// Plain storage. Unlike the TextBlock setters, assigning Options calls nothing.
            /// </summary>
            private dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd options;
            
            public dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd Options
            {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                }
            }
            
            internal override void __nee1c956a0b1dda5ba8426868(object state)
            {
                // The state must be a Dispatcher; the control passes its own, and anything else
                // throws InvalidCastException here.
                System.Windows.Threading.Dispatcher dispatcher = (System.Windows.Threading.Dispatcher)state;
                __n6ec25ae134af501d2db1c6ac(dispatcher, new System.Action(this.BuildSummary));
                // After BuildSummary is handed off, the same names used by the three TextBlock
                // setters, plus nameof(AddVisible), are passed to __n4e27afe3371791e03091befd.
                __n4e27afe3371791e03091befd(StringTable.GetString(-822506387));
                __n4e27afe3371791e03091befd(StringTable.GetString(-822506456));
                __n4e27afe3371791e03091befd(StringTable.GetString(-822506419));
                __n4e27afe3371791e03091befd(nameof(AddVisible));
            }
            
            /// <summary>
            /// Appends one inline, wrapped in Bold when bold is set, followed by a LineBreak when
            /// lineBreak is set. Each call therefore raises the block's Inlines.Count by one or
            /// two.
            /// </summary>
            private void AppendText(System.Windows.Controls.TextBlock textBlock, string text, bool lineBreak, bool bold)
            {
                if (bold)
                {
                    textBlock.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(text)));
                }
                else
                {
                    textBlock.Inlines.Add(new System.Windows.Documents.Run(text));
                }
                if (lineBreak)
                {
                    textBlock.Inlines.Add(new System.Windows.Documents.LineBreak());
                }
            }
            
            private void BuildSummary()
            {
                // Clearing first means repeated runs replace the summary instead of appending to
                // it.
                AddTb.Inlines.Clear();
                UpdateTb.Inlines.Clear();
                DeleteTb.Inlines.Clear();
                // File links are used only when qzm is present, its HasBoxPage is true, and qzn
                // has at least one file.
                bool @units = (Options.qzm != null && Options.qzm.HasBoxPage && System.Linq.Enumerable.Any<Calbedex.Plugins.Core.RPC.PririLorFile>(Options.qzn));
                // Starts empty, so the lookups below find nothing when links are off.
                Dictionary<string, string> filesById = new Dictionary<string, string>();
                if (@units)
                {
                    // Maps each file's ExternalID to its path, a string-table separator and its
                    // name. ToDictionary throws ArgumentException on a duplicate ExternalID.
                    filesById = Options.qzn.ToDictionary(file => file.ExternalID, file => file.Path + StringTable.GetString(-822566997) + file.Name);
                }
                string areaName;
                string activityName;
                string activityPath2;
                // The activity section is written only when Options.qyw is set.
                if (Options.qyw)
                {
                    areaName = bek.nrd(Options);
                    string activityPath = (@units && filesById.ContainsKey(string.Empty)) ? StringTable.GetString(-822506492) + filesById[string.Empty] : string.Empty;
                    activityPath2 = activityPath;
                    if (Options.qyy.HasValue)
                    {
                        // activityName may be null through the null-conditional; string
                        // concatenation then treats it as empty.
                        activityName = ajd.jdf(Options.qyr, Options.qyy)?.Name;
                        // The block depends on areaName: null sends the heading and name to AddTb,
                        // otherwise to UpdateTb.
                        AppendText(areaName == null ? AddTb : UpdateTb, StringTable.GetString(-822506487), true, true);
                        AppendText(areaName == null ? AddTb : UpdateTb, activityName + activityPath2, true, false);
                    }
                    else if (areaName != null)
                    {
                        AppendText(DeleteTb, StringTable.GetString(-822506465), true, true);
                        if (activityPath2 != null)
                        {
                            AppendText(DeleteTb, activityPath2, true, false);
                        }
                    }
                }

                StringBuilder sbAddRtiList = new StringBuilder();
                // Collects the rbk of every qzg item whose rbj is null, each followed by a
                // string-table separator.
                foreach (dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.bpb item in Options.qzg)
                {
                    if (item.rbj == null)
                    {
                        sbAddRtiList.Append(item.rbk + StringTable.GetString(-822566804));
                    }

                }
                if (sbAddRtiList.Length > 0)
                {
                    AppendText(AddTb, StringTable.GetString(-822506268), true, true);
                    // ToString(0, Length - 2) drops the last two characters of the accumulated
                    // list. The Length check above prevents a negative length on an empty builder.
                    AppendText(AddTb, sbAddRtiList.ToString(0, sbAddRtiList.Length - 2), true, false);
                }

                // The same heading text is reused for the added, updated and deleted lists.
                string addedfn = StringTable.GetString(-822506250);
                StringBuilder sbAdd = new StringBuilder();
                StringBuilder sbUpdate = new StringBuilder();
                StringBuilder sbDelete = new StringBuilder();
                foreach (dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.dje_q8XRPFFPZHDHX284QR3DJQEEKL7FF2S5XNGLU2AGK2SJH33DPT3MQ_ejd item in this.Options.qzd)
                {
                    // When links are on and the item's rbx is a known ExternalID, the name is
                    // followed by the file path between two string-table pieces. Otherwise it gets
                    // the same separator used for the qzg list.
                    string linkInfo = @units && filesById.ContainsKey(item.rbx)
                        ? $"{item.Name}{StringTable.GetString(-822506492)}{filesById[item.rbx]}{StringTable.GetString(-822506248)}"
                        : $"{item.Name}{StringTable.GetString(-822566804)}";
                    // Items whose rbu is not New, Update or Delete match no case and are left out
                    // of the summary.
                    switch (item.rbu)
                    {
                        case dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.dje_q8XRPFFPZHDHX284QR3DJQEEKL7FF2S5XNGLU2AGK2SJH33DPT3MQ_ejd.dje_qNRRDK8HG4QD7EYEHWJ2K2BPNUHQC9HSXSDENHQ3LT5RVLSGNTGPQ_ejd.New:
                            sbAdd.Append(linkInfo);
                            break;
                        case dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.dje_q8XRPFFPZHDHX284QR3DJQEEKL7FF2S5XNGLU2AGK2SJH33DPT3MQ_ejd.dje_qNRRDK8HG4QD7EYEHWJ2K2BPNUHQC9HSXSDENHQ3LT5RVLSGNTGPQ_ejd.Update:
                            sbUpdate.Append(linkInfo);
                            break;
                        case dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.dje_q8XRPFFPZHDHX284QR3DJQEEKL7FF2S5XNGLU2AGK2SJH33DPT3MQ_ejd.dje_qNRRDK8HG4QD7EYEHWJ2K2BPNUHQC9HSXSDENHQ3LT5RVLSGNTGPQ_ejd.Delete:
                            sbDelete.Append(linkInfo);
                            break;
                    }

                }
                // Each non-empty list gets the heading and then its text, minus the last two
                // characters, in its own block.
                if (sbAdd.Length > 0)
                {
                    AppendText(AddTb, addedfn, true, true);
                    AppendText(AddTb, sbAdd.ToString(0, sbAdd.Length - 2), true, false);
                }
                if (sbUpdate.Length > 0)
                {
                    AppendText(UpdateTb, addedfn, true, true);
                    AppendText(UpdateTb, sbUpdate.ToString(0, sbUpdate.Length - 2), true, false);
                }
                if (sbDelete.Length > 0)
                {
                    AppendText(DeleteTb, addedfn, true, true);
                    AppendText(DeleteTb, sbDelete.ToString(0, sbDelete.Length - 2), true, false);
                }
            }
        }
        
        private void OnRoutedEvent(object sender, RoutedEventArgs e)
        {
            // Reads the field once so the null check and the call use the same list.
            RoutedEventHandler handler = this.routedHandlers;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        
        private void OnActionRequested(object sender, System.Windows.RoutedEventArgs e)
        {
            // Forwards the routed event to the method that raises the axt event, discarding sender
            // and arguments.
            this.__nd43b55111f5ae0f8e6ed0e29();
        }
        
        private void OnOptionCheckBoxChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // When Options is set, sender must be a CheckBox; otherwise cb is null and reading
            // IsChecked throws.
            CheckBox cb = sender as CheckBox;
            if (Options != null)
            {
                bool? val = cb.IsChecked;
                if (val != null)
                {
                    Options.raw(val.Value);
                }
                else Options.raw(true);
            }
        }
    }
}
