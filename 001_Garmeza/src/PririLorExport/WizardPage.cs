/*
 * Shows a wizard page that summarises an export: a nested view model fills three TextBlocks with
 * what will be added, updated and deleted, working from an ExportOptions instance. LoadData hands
 * the page's TextBlocks to the view model, calls qef on the options and queues OnDispatcherReady
 * on the thread pool with the page's Dispatcher as its state, and that method rebuilds the text.
 * The page keeps four multicast delegate fields whose add and remove paths all use the same
 * compare-and-swap retry loop. Routed events and the complete button invoke the stored handlers,
 * and the Visible properties report whether each TextBlock received any text.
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
using Calbedex.Plugins.Core.RPC;

namespace PririLorExport
{
    public sealed partial class WizardPage : UserControl, IUploadPage, INotifyChanged
    {
        /// <summary>
        /// Multicast list built by AddRoutedHandler and RemoveRoutedHandler and invoked by
        /// OnRoutedEvent with the original sender and arguments.
        /// </summary>
        private RoutedEventHandler routedHandlers;

        private CompletedHandler submitHandlers;

        /// <summary>
        /// Backing delegate for the Completed event, invoked by RaiseCompleted.
        /// </summary>
        private CompletedHandler completed;

        private EventHandler stateChanged;

        public WizardPage()
        {
            // The view model is set before InitializeComponent, so DataContext, GetViewModel and
            // Options already have a view model once the component is initialised.
            SetViewModel(new WizardPage.PageViewModel());
            InitializeComponent();
        }
        public void ResetState()
        {
        }
        public void Refresh()
        {
        }

        public string Title => Localizer.GetString(-587958876);

        /// <summary>
        /// Both members return false, so this page never enables finishing or moving to the next
        /// step on its own.
        /// </summary>
        public bool CanFinish() => false;

        public bool NextEnabled => false;

        public ExportOptions Options
        {
            get => GetViewModel().Options;
            set => GetViewModel().Options = value;
        }

        /// <summary>
        /// A hard cast, so a DataContext of another type throws InvalidCastException, while a null
        /// DataContext yields null and the callers then fail on member access.
        /// </summary>
        public WizardPage.PageViewModel GetViewModel() => (WizardPage.PageViewModel)DataContext;

        public void SetViewModel(WizardPage.PageViewModel viewModel)
        {
            DataContext = viewModel;
        }

        public void AddRoutedHandler(RoutedEventHandler handler)
        {
            // Lock-free add: it combines against a snapshot and publishes only if the field still
            // holds that snapshot. If another thread swapped the field in between, CompareExchange
            // returns the newer value and the loop retries with it, so no concurrent add or remove
            // is lost.
            RoutedEventHandler routedEventHandler = routedHandlers;
            RoutedEventHandler routedEventHandler2;
            do
            {
                routedEventHandler2 = routedEventHandler;
                RoutedEventHandler value = (RoutedEventHandler)Delegate.Combine(routedEventHandler2, handler);
                routedEventHandler = Interlocked.CompareExchange(ref routedHandlers, value, routedEventHandler2);
            } while (routedEventHandler != routedEventHandler2);
        }

        public void RemoveRoutedHandler(RoutedEventHandler handler)
        {
            RoutedEventHandler routedEventHandler = routedHandlers;
            RoutedEventHandler routedEventHandler2;
            do
            {
                routedEventHandler2 = routedEventHandler;
                // Delegate.Remove drops the last matching occurrence and returns the list
                // unchanged if the handler is absent, so removing an unknown handler still ends
                // the loop on the first pass.
                RoutedEventHandler value = (RoutedEventHandler)Delegate.Remove(routedEventHandler2, handler);
                routedEventHandler = Interlocked.CompareExchange(ref routedHandlers, value, routedEventHandler2);
            } while (routedEventHandler != routedEventHandler2);
        }

        public void AddSubmitHandler(CompletedHandler handler)
        {
            CompletedHandler current = submitHandlers;
            CompletedHandler previous;
            do
            {
                previous = current;
                CompletedHandler value = (CompletedHandler)Delegate.Combine(previous, handler);
                // The same compare-and-swap retry as AddRoutedHandler, applied to the submit
                // handler list.
                current = Interlocked.CompareExchange(ref submitHandlers, value, previous);
            } while (current != previous);
        }

        public void RemoveSubmitHandler(CompletedHandler handler)
        {
            CompletedHandler current = submitHandlers;
            CompletedHandler previous;
            do
            {
                previous = current;
                CompletedHandler value = (CompletedHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref submitHandlers, value, previous);
            } while (current != previous);
        }

        public void LoadData()
        {
            // The view model receives the page's own TextBlocks, so OnDispatcherReady writes
            // straight into the controls on the page.
            GetViewModel().AddTb = AddText;
            GetViewModel().DeleteTb = DeleteText;
            GetViewModel().UpdateTb = UpdateText;
            // qef receives true here before the rebuild is queued, while OnOptionCheckChanged
            // later passes the checkbox state.
            Options.qef(true);
            // The rebuild runs from a thread-pool item, and the page's Dispatcher travels as the
            // state object that OnDispatcherReady casts back.
            ThreadPool.QueueUserWorkItem(GetViewModel().OnDispatcherReady, Dispatcher);
        }

        private void OnRoutedEvent(object sender, RoutedEventArgs e)
        {
            // The field is copied to a local first, so a removal on another thread between the
            // null check and the call cannot turn the invocation into a null call.
            RoutedEventHandler routedEventHandler = routedHandlers;
            routedEventHandler?.Invoke(sender, e);
        }

        private void OnCompleteClick(object sender, RoutedEventArgs e)
        {
            RaiseCompleted();
        }

        private void OnOptionCheckChanged(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // Returns before the checkbox is read, so with no options set nothing happens.
            if (Options == null)
                return;
            bool? isChecked = checkBox.IsChecked;
            // An indeterminate checkbox (IsChecked null) counts as true.
            Options.qef(isChecked ?? true);
        }

        public event CompletedHandler Completed
        {
            add
            {
                CompletedHandler handler = completed;
                CompletedHandler previous;
                do
                {
                    previous = handler;
                    CompletedHandler combined = (CompletedHandler)Delegate.Combine(previous, value);
                    // Same compare-and-swap retry as the other delegate fields, so concurrent
                    // subscriptions to Completed are all kept.
                    handler = Interlocked.CompareExchange(ref completed, combined, previous);
                }
                while (handler != previous);
            }
            remove
            {
                CompletedHandler handler = completed;
                CompletedHandler previous;
                do
                {
                    previous = handler;
                    CompletedHandler remaining = (CompletedHandler)Delegate.Remove(previous, value);
                    handler = Interlocked.CompareExchange(ref completed, remaining, previous);
                }
                while (handler != previous);
            }
        }

        public event EventHandler StateChanged
        {
            add
            {
                EventHandler eventHandler = stateChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    // StateChanged follows the same retry loop over its own backing field.
                    eventHandler = Interlocked.CompareExchange(ref stateChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = stateChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref stateChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        public void RaiseCompleted()
        {
            // Copied to a local for the same reason as in OnRoutedEvent, and nothing is invoked
            // when there are no subscribers.
            CompletedHandler handler = completed;
            handler?.Invoke();
        }

        public sealed class PageViewModel : ViewModelBase, INotifyChanged
        {
            private TextBlock addTb;

            private TextBlock updateTb;

            private TextBlock deleteTb;

            private ExportOptions options;

            public bool UpdateVisible
            {
                get
                {
                    // Each Visible property is true only when its TextBlock is set and already
                    // holds at least one inline.
                    if (UpdateTb == null)
                        return false;
                    TextBlock updateTb = UpdateTb;
                    return updateTb != null && updateTb.Inlines.Count > 0;
                }
            }

            public bool DeleteVisible
            {
                get
                {
                    TextBlock deleteTb = DeleteTb;
                    if (deleteTb == null)
                        return false;
                    return deleteTb.Inlines.Count > 0;
                }
            }

            public bool AddVisible
            {
                get
                {
                    TextBlock addTb = AddTb;
                    if (addTb == null)
                        return false;
                    return addTb.Inlines.Count > 0;
                }
            }

            public TextBlock AddTb
            {
                get
                {
                    return addTb;
                }
                set
                {
                    if (addTb == value)
                        return;
                    addTb = value;
                    // Each TextBlock setter raises two notifications, and the second name passed
                    // here is the same one OnDispatcherReady raises after a rebuild.
                    OnPropertyChanged(Localizer.GetString(-587958532));
                    OnPropertyChanged(Localizer.GetString(-587959032));
                }
            }

            public TextBlock UpdateTb
            {
                get
                {
                    return updateTb;
                }
                set
                {
                    if (updateTb == value)
                        return;
                    updateTb = value;
                    OnPropertyChanged(Localizer.GetString(-587959009));
                    OnPropertyChanged(Localizer.GetString(-587959000));
                }
            }

            public TextBlock DeleteTb
            {
                get
                {
                    return deleteTb;
                }
                set
                {
                    if (deleteTb == value)
                        return;
                    deleteTb = value;
                    OnPropertyChanged(Localizer.GetString(-587958980));
                    OnPropertyChanged(Localizer.GetString(-587958963));
                }
            }

            public ExportOptions Options
            {
                get
                {
                    return options;
                }
                set
                {
                    // Unlike the TextBlock properties, this setter raises no change notification.
                    options = value;
                }
            }

            internal override void OnDispatcherReady(object state)
            {
                Dispatcher dispatcher = (Dispatcher)state;
                // The rebuild that edits the TextBlock inlines is passed together with the
                // dispatcher to RunOnDispatcher from the base class.
                RunOnDispatcher(dispatcher, (Action)delegate
                {
                    // All three blocks are cleared first, so running the rebuild again replaces
                    // the text instead of appending a second copy.
                    AddTb.Inlines.Clear();
                    UpdateTb.Inlines.Clear();
                    DeleteTb.Inlines.Clear();
                    // Paths are shown only when CadSettings exists, HasBoxPage is set and there is
                    // at least one file.
                    bool flag = Options.CadSettings != null && Options.CadSettings.HasBoxPage && Enumerable.Any(Options.Files);
                    Dictionary<string, string> paths = new Dictionary<string, string>();
                    if (flag)
                    {
                        // ToDictionary is keyed by ExternalID and throws if two files share an ID
                        // or an ID is null. Each value joins the file's Path and Name with a
                        // localized separator.
                        paths = Options.Files.ToDictionary((PririLorFile t) => t.ExternalID, (PririLorFile t) => t.Path + Localizer.GetString(-587897138) + t.Name);
                    }
                    if (Options.IsEnabled)
                    {
                        var dipResult = BoxPaths.GetBoxesText(Options);
                        // The server path comes from the file entry whose ExternalID is the empty
                        // string and is prefixed with a localized string. When there is no such
                        // entry, or paths are off, it is empty.
                        var serverFilesPath = (flag && paths.ContainsKey(string.Empty)) ? (Localizer.GetString(-587958943) + paths[string.Empty]) : string.Empty;
                        if (Options.ImageId != null)
                        {
                            var contextPdfs = ModelQueries.FindViewById(Options.Model, Options.ImageId)?.Name;
                            // With an image set, the heading and view name go to the update block
                            // when GetBoxesText returned something and to the add block otherwise.
                            AppendText(dipResult != null ? UpdateTb : AddTb, Localizer.GetString(-587958932), addLinebreak: true, bold: true);
                            AppendText(dipResult != null ? UpdateTb : AddTb, contextPdfs + serverFilesPath, addLinebreak: true, bold: false);
                        }
                        else if (dipResult != null)
                        {
                            // Without an image, a non-null box result is listed under the delete
                            // block instead.
                            AppendText(DeleteTb, Localizer.GetString(-587958918), addLinebreak: true, bold: true);
                            if (serverFilesPath != null)
                            {
                                AppendText(DeleteTb, serverFilesPath, addLinebreak: true, bold: false);
                            }
                        }
                    }
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (ExportOptions.ExportEntry item in Options.Levels)
                    {
                        // Only levels with no LevelCode are collected, each number followed by a
                        // localized separator.
                        if (item.LevelCode == null)
                        {
                            stringBuilder.Append(item.LevelNumber + Localizer.GetString(-587900663));
                        }
                    }
                    if (stringBuilder.Length > 0)
                    {
                        AppendText(AddTb, Localizer.GetString(-587958911), addLinebreak: true, bold: true);
                        // The last two characters of the joined text are cut away to trim what was
                        // appended after the final level number.
                        AppendText(AddTb, stringBuilder.ToString(0, stringBuilder.Length - 2), addLinebreak: true, bold: false);
                    }
                    string header = Localizer.GetString(-587958893);
                    StringBuilder add = new StringBuilder();
                    StringBuilder update = new StringBuilder();
                    StringBuilder delete = new StringBuilder();
                    // Entries are split into three buffers by Change, and any other ChangeKind
                    // value is skipped.
                    foreach (ExportOptions.ExportItem item2 in Options.Entries)
                    {
                        // When paths are on and a file shares the entry's Guid, the entry shows
                        // its name, the file path and a closing string. Otherwise it shows the
                        // name and the same separator used for levels.
                        string text = (flag && paths.ContainsKey(item2.Guid)) ? (item2.Name + Localizer.GetString(-587958943) + paths[item2.Guid] + Localizer.GetString(-587958883)) : (item2.Name + Localizer.GetString(-587900663));
                        switch (item2.Change)
                        {
                            case ExportOptions.ExportItem.ChangeKind.New:
                                add.Append(text);
                                break;
                            case ExportOptions.ExportItem.ChangeKind.Update:
                                update.Append(text);
                                break;
                            case ExportOptions.ExportItem.ChangeKind.Delete:
                                delete.Append(text);
                                break;
                        }
                    }
                    // A section is written only when its buffer is non-empty, as a bold header and
                    // then the joined list, again cut by two characters. For two new entries A and
                    // B without paths, add holds A, separator, B, separator, and the cut removes
                    // the last two of those characters.
                    if (add.Length > 0)
                    {
                        AppendText(AddTb, header, addLinebreak: true, bold: true);
                        AppendText(AddTb, add.ToString(0, add.Length - 2), addLinebreak: true, bold: false);
                    }
                    if (update.Length > 0)
                    {
                        AppendText(UpdateTb, header, addLinebreak: true, bold: true);
                        AppendText(UpdateTb, update.ToString(0, update.Length - 2), addLinebreak: true, bold: false);
                    }
                    if (delete.Length > 0)
                    {
                        AppendText(DeleteTb, header, addLinebreak: true, bold: true);
                        AppendText(DeleteTb, delete.ToString(0, delete.Length - 2), addLinebreak: true, bold: false);
                    }
                });
                // These three names match the second notification of the AddTb, DeleteTb and
                // UpdateTb setters. They are raised from the calling thread after RunOnDispatcher
                // returns.
                OnPropertyChanged(Localizer.GetString(-587959032));
                OnPropertyChanged(Localizer.GetString(-587958963));
                OnPropertyChanged(Localizer.GetString(-587959000));
            }

            private void AppendText(TextBlock tb, string text, bool addLinebreak, bool bold)
            {
                if (bold)
                {
                    // Bold text is a Run wrapped in a Bold inline, and plain text is a bare Run.
                    // An optional LineBreak follows either one, so each call ends its own line
                    // when asked to.
                    tb.Inlines.Add(new Bold(new Run(text)));
                }
                else
                {
                    tb.Inlines.Add(new Run(text));
                }
                if (addLinebreak)
                {
                    tb.Inlines.Add(new LineBreak());
                }
            }
        }
    }
}
