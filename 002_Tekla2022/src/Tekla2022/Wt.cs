/*
 * Shows the confirmation step of an export wizard. The step lists what an export will add, update
 * and delete, and lets the user edit, confirm or start it. The page keeps a nested ViewModel as
 * its DataContext and hands it three TextBlocks in Load. Load then queues ViewModel.Load on the
 * thread pool with the page's Dispatcher, and ViewModel.Load passes Refresh to InvokeOnUi. Refresh
 * rebuilds the three blocks from ExportOptions: the model, new upload items and levels, each
 * grouped by change kind. The Visible flags follow whether each block ended up with any inlines.
 * Handler lists for edit, close, export and state change are swapped atomically, so they can be
 * changed from any thread.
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
using PluginCore.RPC;

namespace Wizard
{
    public sealed partial class ConfirmStartPage : UserControl, IExportPage, INotifyStateChanged
    {
        /// <summary>
        /// Handlers for the edit button, invoked by EditButton_Click; changed only through
        /// AddEditHandler and RemoveEditHandler.
        /// </summary>
        private RoutedEventHandler editClicked;

        /// <summary>
        /// Close handlers kept by AddCloseHandler and RemoveCloseHandler; nothing in this class
        /// invokes them.
        /// </summary>
        private ExportRequestHandler closeRequested;

        /// <summary>
        /// Backing list for the ExportRequested event, invoked by RequestExport when the start
        /// button is clicked.
        /// </summary>
        private ExportRequestHandler exportRequested;

        /// <summary>
        /// Backing list for StateChanged; subscribers are kept here, but this class never raises
        /// it.
        /// </summary>
        private EventHandler stateChanged;

        /// <summary>
        /// The ViewModel is assigned before InitializeComponent, so GetViewModel's cast finds a
        /// ViewModel from the moment the page exists.
        /// </summary>
        public ConfirmStartPage()
        {
            DataContext = new ConfirmStartPage.ViewModel();
            InitializeComponent();
        }

        public void Unload() { }

        public void Reset() { }

        public string Title
        {
            get
            {
                // Resolved on every read, not cached.
                string title = StringTable.Resolve(-1556101142);
                return title;
            }
        }

        public bool IsBusy
        {
            get
            {
                // This page never reports itself busy; the background refresh started by Load does
                // not change this.
                bool busy = false;
                return busy;
            }
        }

        public bool NextEnabled
        {
            get
            {
                // There is no step after confirmation, so Next stays disabled and the export is
                // started through StartButton_Click instead.
                return false;
            }
        }

        public ExportOptions Options
        {
            get
            {
                // Options lives on the ViewModel, not the page, so replacing the ViewModel through
                // SetViewModel also replaces the options seen here.
                var options = GetViewModel()
                    .Options;
                return options;
            }
            set
            {
                var viewModel = GetViewModel();
                viewModel.Options =
                    value;
            }
        }

        public ConfirmStartPage.ViewModel GetViewModel()
        {
            // A hard cast: if DataContext was set to anything other than a ViewModel, this throws
            // InvalidCastException, and so do Options and Load.
            var viewModel =
                (ConfirmStartPage.ViewModel)
                    DataContext;
            return viewModel;
        }

        public void SetViewModel(
            ConfirmStartPage.ViewModel
            viewModel
        )
        {
            // Replacing the ViewModel drops the TextBlocks wired by an earlier Load, so Load must
            // run again for the new instance to render.
            DataContext =
                viewModel;
        }

        public void AddEditHandler(
            RoutedEventHandler handler
        )
        {
            // Lock-free add: read the current list, combine, then publish with CompareExchange
            // only if the field still holds what was read.
            RoutedEventHandler current =
                editClicked;
            RoutedEventHandler previous;
            do
            {
                previous =
                    current
                ;
                var combined =
                    (RoutedEventHandler)Delegate.Combine(
                        previous,
                        handler
                    )
                ;
                // CompareExchange returns the field's value at the moment of the swap. If another
                // thread changed it first, that value differs from previous and the loop retries
                // with it, so no concurrent add or remove is lost.
                current =
                    Interlocked.CompareExchange(
                        ref editClicked,
                        combined,
                        previous
                    );
            } while (
                current !=
                    previous
            );
        }

        public void RemoveEditHandler(
            RoutedEventHandler handler
        )
        {
            // Same compare-and-swap loop as AddEditHandler, using Delegate.Remove. Removing a
            // handler that was never added leaves the list as it was.
            RoutedEventHandler current =
                editClicked;
            RoutedEventHandler previous;
            do
            {
                previous =
                    current
                ;
                var combined =
                    (RoutedEventHandler)Delegate.Remove(
                        previous,
                        handler
                    )
                ;
                current =
                    Interlocked.CompareExchange(
                        ref editClicked,
                        combined,
                        previous
                    );
            } while (
                current !=
                    previous
            );
        }

        public void AddCloseHandler(ExportRequestHandler handler)
        {
            // Same retrying compare-and-swap as the edit handlers, applied to closeRequested.
            ExportRequestHandler current = closeRequested;
            ExportRequestHandler previous;
            do
            {
                previous = current;
                var combined = (ExportRequestHandler)Delegate.Combine(
                    previous,
                    handler
                );
                current = Interlocked.CompareExchange(
                    ref closeRequested,
                    combined,
                    previous
                );
            } while (current != previous);
        }

        public void RemoveCloseHandler(ExportRequestHandler handler)
        {
            // Delegate.Remove yields null once the last handler is gone, which CompareExchange
            // stores like any other value.
            ExportRequestHandler current = closeRequested;
            ExportRequestHandler previous;
            do
            {
                previous = current;
                var combined = (ExportRequestHandler)Delegate.Remove(
                    previous,
                    handler
                );
                current = Interlocked.CompareExchange(
                    ref closeRequested,
                    combined,
                    previous
                );
            } while (current != previous);
        }

        public void Load()
        {
            // Order matters: the three TextBlocks must be on the ViewModel before the background
            // load starts, because Refresh clears and writes them without null checks.
            var viewModel = GetViewModel();
            var page = this;
            viewModel.AddTb =
                page.AddText;
            GetViewModel().DeleteTb =
                DeleteText;
            GetViewModel().UpdateTb =
                UpdateText;

            // Marks the export as confirmed on entry, before the user touches the check box. This
            // needs Options to be set beforehand, or it throws NullReferenceException.
            Options.IsConfirmed = true;

            // The Dispatcher is passed as the work item's state. ViewModel.Load casts it back and
            // uses it to run Refresh through InvokeOnUi, since the TextBlocks belong to the UI
            // thread.
            ThreadPool.QueueUserWorkItem(
                GetViewModel()
                    .Load,
                Dispatcher
            );
        }

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            var page = this;
            // The field is read once into a local, so a concurrent removal between the null check
            // and the call cannot null it out.
            var handler = page
                .editClicked;
            if (handler == null)
            {
                return;
            }
            var source = sender;
            handler(
                source,
                e
            );
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            // The start button goes straight to the export request; confirmation state is not
            // checked here.
            RequestExport();
        }

        private void ConfirmCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;

            // If the check box is indeterminate, IsChecked is null, which counts as confirmed.
            if (Options != null)
            {
                Options.IsConfirmed = checkBox.IsChecked ?? true;
            }
        }

        public event ExportRequestHandler ExportRequested
        {
            add
            {
                // Custom event accessors use the same compare-and-swap loop as the Add/Remove
                // methods, so subscribing and unsubscribing are atomic without a lock.
                var current = exportRequested;
                ExportRequestHandler previous;
                do
                {
                    previous = current;
                    var combined = (ExportRequestHandler)Delegate.Combine(
                        previous,
                        value
                    );
                    current = Interlocked.CompareExchange(
                        ref exportRequested,
                        combined,
                        previous
                    );
                } while (current != previous);
            }
            remove
            {
                var current = exportRequested;
                ExportRequestHandler previous;
                do
                {
                    previous = current;
                    var combined = (ExportRequestHandler)Delegate.Remove(
                        previous,
                        value
                    );
                    current = Interlocked.CompareExchange(
                        ref exportRequested,
                        combined,
                        previous
                    );
                } while (current != previous);
            }
        }

        public event EventHandler StateChanged
        {
            add
            {
                // Same atomic subscription pattern for StateChanged.
                var current = stateChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler)Delegate.Combine(
                        previous,
                        value
                    );
                    current = Interlocked.CompareExchange(
                        ref stateChanged,
                        combined,
                        previous
                    );
                } while (current != previous);
            }
            remove
            {
                var current = stateChanged;
                EventHandler previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler)Delegate.Remove(
                        previous,
                        value
                    );
                    current = Interlocked.CompareExchange(
                        ref stateChanged,
                        combined,
                        previous
                    );
                } while (current != previous);
            }
        }

        public void RequestExport()
        {
            var page = this;
            // As with the edit button, the handler is copied to a local before the null check.
            // When nobody subscribed, the request is silently dropped.
            var handler = page
                .exportRequested;
            if (handler == null)
            {
                return;
            }
            handler();
        }

        /// <summary>
        /// Holds the export options and the three output blocks. It computes visibility from their
        /// contents and fills them in Refresh.
        /// </summary>
        public sealed class ViewModel : ObservableBase, INotifyStateChanged
        {
            private TextBlock addTb;

            private TextBlock updateTb;

            private TextBlock deleteTb;

            private ExportOptions options;

            /// <summary>
            /// Visible only when UpdateTb exists and Refresh wrote at least one inline into it; a
            /// null block counts as hidden.
            /// </summary>
            public bool UpdateVisible
            {
                get
                {
                    if (UpdateTb != null)
                    {
                        var count = UpdateTb
                            .Inlines
                            .Count;
                        return count > 0;
                    }
                    var visible = false;
                    return visible;
                }
            }

            /// <summary>
            /// Same rule as UpdateVisible, applied to DeleteTb.
            /// </summary>
            public bool DeleteVisible
            {
                get
                {
                    if (DeleteTb != null)
                    {
                        var count = DeleteTb
                            .Inlines
                            .Count;
                        return count > 0;
                    }
                    var visible = false;
                    return visible;
                }
            }

            /// <summary>
            /// Same rule as UpdateVisible, applied to AddTb.
            /// </summary>
            public bool AddVisible
            {
                get
                {
                    if (AddTb != null)
                    {
                        var count = AddTb
                            .Inlines
                            .Count;
                        return count > 0;
                    }
                    var visible = false;
                    return visible;
                }
            }

            public TextBlock AddTb
            {
                get
                {
                    var viewModel = this;
                    var textBlock = viewModel
                        .addTb;
                    return textBlock;
                }
                set
                {
                    // Reference equality: reassigning the same block raises nothing.
                    if (addTb == value)
                    {
                        return;
                    }
                    addTb = value;
                    // Two notifications are raised, so bindings on this block and on whatever else
                    // depends on it refresh together. Load raises the same six names that the
                    // three setters raise.
                    RaisePropertyChanged(
                        StringTable.Resolve(-1556101566)
                    );
                    RaisePropertyChanged(
                        StringTable.Resolve(-1556101554)
                    );
                }
            }

            public TextBlock UpdateTb
            {
                get
                {
                    var viewModel = this;
                    var textBlock = viewModel
                        .updateTb;
                    return textBlock;
                }
                set
                {
                    if (updateTb == value)
                    {
                        return;
                    }
                    updateTb = value;
                    RaisePropertyChanged(
                        StringTable.Resolve(-1556101505)
                    );
                    RaisePropertyChanged(
                        StringTable.Resolve(-1556101522)
                    );
                }
            }

            public TextBlock DeleteTb
            {
                get
                {
                    var viewModel = this;
                    var textBlock = viewModel
                        .deleteTb;
                    return textBlock;
                }
                set
                {
                    if (deleteTb == value)
                    {
                        return;
                    }
                    deleteTb = value;
                    RaisePropertyChanged(
                        StringTable.Resolve(-1556101630)
                    );
                    RaisePropertyChanged(
                        StringTable.Resolve(-1556101583)
                    );
                }
            }

            /// <summary>
            /// A plain property: assigning new options raises no change notification, so the blocks
            /// only reflect them after the next Refresh.
            /// </summary>
            public ExportOptions Options
            {
                get
                {
                    var viewModel = this;
                    var value = viewModel
                        .options;
                    return value;
                }
                set
                {
                    options = value;
                }
            }

            internal override void Load(object state)
            {
                var viewModel = this;
                // state must be the Dispatcher queued by ConfirmStartPage.Load; any other object
                // makes this cast throw.
                var dispatcher = (Dispatcher)state;
                var target = this;
                // Refresh touches WPF TextBlocks, so it is handed to InvokeOnUi with the UI
                // dispatcher instead of running on this pool thread.
                viewModel.InvokeOnUi(
                    dispatcher,
                    new Action(target.Refresh)
                );
                // Re-raises every name the three TextBlock setters raise, so the Visible flags are
                // re-evaluated once Refresh has filled the blocks.
                RaisePropertyChanged(
                    StringTable.Resolve(-1556101554)
                );
                RaisePropertyChanged(
                    StringTable.Resolve(-1556101583)
                );
                RaisePropertyChanged(
                    StringTable.Resolve(-1556101522)
                );
                RaisePropertyChanged(StringTable.Resolve(-1556101566));
                RaisePropertyChanged(StringTable.Resolve(-1556101505));
                RaisePropertyChanged(StringTable.Resolve(-1556101630));
            }

            /// <summary>
            /// Appends text as a Run, wrapped in Bold for headers, then an optional LineBreak;
            /// repeated calls build up a block line by line.
            /// </summary>
            private void WriteLine(
                TextBlock target,
                string text,
                bool lineBreak,
                bool bold
            )
            {
                var isBold = bold;
                if (isBold)
                {
                    target.Inlines.Add(
                        new Bold(
                            new Run(text)
                        )
                    );
                }
                else
                {
                    target.Inlines.Add(
                        new Run(text)
                    );
                }
                if (lineBreak)
                {
                    target.Inlines.Add(
                        new LineBreak()
                    );
                }
            }

            /// <summary>
            /// Builds the summary from scratch: the three blocks are cleared first, so each call
            /// leaves only what the current Options produce.
            /// </summary>
            private void Refresh()
            {
                AddTb.Inlines.Clear();
                UpdateTb.Inlines.Clear();
                DeleteTb.Inlines.Clear();
                // Existing-file paths are only used when there is a box page and at least one
                // existing file; otherwise every lookup below is skipped.
                var hasBoxFiles = Options.BoxSettings != null
                    && Options.BoxSettings.HasBoxPage
                    && Options
                        .ExistingFiles
                        .Any();

                // Keyed by ExternalID with path and name joined by a separator. ToDictionary
                // throws ArgumentException if two existing files share an ExternalID.
                var existingPaths = new Dictionary<string, string>();
                if (hasBoxFiles)
                {
                    existingPaths = Options
                        .ExistingFiles
                        .ToDictionary(
                            file => file.ExternalID,
                            file =>
                            {
                                // Path, separator and name are concatenated for display only; the
                                // result is never parsed back.
                                var fullPath =
                                    file.Path
                                    + StringTable.Resolve(-1556087970)
                                    + file.Name;
                                return fullPath;
                            }
                        );
                }

                // The model section is written only when the model is part of the export.
                if (Options.ExportModel)
                {
                    // A non-null existing id means the model was already exported before; that
                    // decides update versus add below.
                    var existingModelId = ExportFileNames.GetModelFileId(Options);

                    string pathText;
                    // The model's existing file is looked up under the empty-string key, unlike
                    // levels, which use their ExternalId.
                    if (hasBoxFiles && existingPaths.ContainsKey(
                        string.Empty
                    ))
                    {
                        pathText =
                            StringTable.Resolve(-1556101595)
                            + existingPaths[string.Empty];
                    }
                    else
                    {
                        pathText = string.Empty;
                    }
                    var modelPath = pathText;
                    // When a model is selected, it is written as added or updated. When none is
                    // selected but an earlier one exists, it is listed under deletions.
                    if (Options.ModelId.HasValue)
                    {
                        // ModelSelection.Find may yield null, and then the name is null; string
                        // concatenation treats it as empty, so only the path is shown.
                        var modelName =
                            ModelSelection.Find(
                                Options.Source,
                                Options.ModelId
                            )
                            ?.Name;
                        dje_WriteModel(existingModelId, modelName, modelPath);
                    }
                    else if (existingModelId != null)
                    {
                        // The bold header goes first, then the path of the model being removed.
                        WriteLine(
                            DeleteTb,
                            StringTable.Resolve(-1556101156),
                            true,
                            true
                        );

                        if (modelPath != null)
                        {
                            WriteLine(
                                DeleteTb,
                                modelPath,
                                true,
                                false
                            );
                        }
                    }
                }

                // Only upload items with no RemoteId are new, and each gets a trailing separator.
                // Items that already have a RemoteId are not listed in any block.
                var newFiles = new StringBuilder();
                foreach (var item in Options.UploadItems)
                {
                    if (item.RemoteId == null)
                    {
                        newFiles.Append(
                            item.FileName
                            + StringTable.Resolve(-1556092231)
                        );
                    }
                }
                // Length - 2 drops the last two characters of the built text. The Length > 0 guard
                // keeps an empty list from writing a header with nothing under it.
                if (newFiles.Length > 0)
                {
                    WriteLine(
                        AddTb,
                        StringTable.Resolve(-1556101179),
                        true,
                        true
                    );

                    WriteLine(
                        AddTb,
                        newFiles.ToString(
                            0,
                            newFiles.Length - 2
                        ),
                        true,
                        false
                    );
                }

                // One header string serves all three level groups, so each block that has level
                // changes gets the same title.
                var levelsHeader = StringTable.Resolve(-1556101133);
                {
                    var addedLevels = new StringBuilder();
                    var updatedLevels = new StringBuilder();
                    var deletedLevels = new StringBuilder();

                    foreach (var level in Options.Levels)
                    {
                        string levelText;

                        // A level with a matching existing file shows its name, the existing path
                        // and a closing suffix; otherwise only the name and the list separator.
                        if (hasBoxFiles
                            && existingPaths.ContainsKey(
                                level.ExternalId
                            )
                        )
                        {
                            levelText =
                                level.Name
                                + StringTable.Resolve(-1556101595)
                                + existingPaths[
                                    level.ExternalId
                                ]
                                + StringTable.Resolve(-1556101151);
                        }
                        else
                        {
                            levelText =
                                level.Name
                                + StringTable.Resolve(-1556092231);
                        }
                        // Any Change value other than New, Update or Delete is skipped, so that
                        // level appears in no block.
                        switch (level.Change)
                        {
                            case ExportOptions.LevelEntry.ChangeType.New:
                            {
                                addedLevels.Append(
                                    levelText
                                );
                                break;
                            }
                            case ExportOptions.LevelEntry.ChangeType.Update:
                            {
                                updatedLevels.Append(
                                    levelText
                                );
                                break;
                            }
                            case ExportOptions.LevelEntry.ChangeType.Delete:
                            {
                                deletedLevels.Append(
                                    levelText
                                );
                                break;
                            }
                        }
                    }

                    // Each group is written only if non-empty. For example, with one New level and
                    // one Delete level, AddTb and DeleteTb each get the header and one entry,
                    // UpdateTb gets nothing, and UpdateVisible stays false.
                    if (addedLevels.Length > 0)
                    {
                        WriteLine(
                            AddTb,
                            levelsHeader,
                            true,
                            true
                        );
                        WriteLine(
                            AddTb,
                            addedLevels.ToString(
                                0,
                                addedLevels.Length - 2
                            ),
                            true,
                            false
                        );
                    }
                    if (updatedLevels.Length > 0)
                    {
                        WriteLine(
                            UpdateTb,
                            levelsHeader,
                            true,
                            true
                        );
                        WriteLine(
                            UpdateTb,
                            updatedLevels.ToString(
                                0,
                                updatedLevels.Length - 2
                            ),
                            true,
                            false
                        );
                    }
                    if (deletedLevels.Length > 0)
                    {
                        WriteLine(
                            DeleteTb,
                            levelsHeader,
                            true,
                            true
                        );
                        WriteLine(
                            DeleteTb,
                            deletedLevels.ToString(
                                0,
                                deletedLevels.Length - 2
                            ),
                            true,
                            false
                        );
                    }
                }
            }

            /// <summary>
            /// Sends the model entry to UpdateTb when a model file already exists, and otherwise to
            /// AddTb. The bold header is written first, then the model name followed by its
            /// existing path, if any.
            /// </summary>
            private void dje_WriteModel(string existingModelId, string modelName, string modelPath)
            {
                WriteLine(
                    existingModelId != null ? UpdateTb : AddTb,
                    StringTable.Resolve(-1556101166),
                    true,
                    true
                );
                WriteLine(
                    existingModelId != null ? UpdateTb : AddTb,
                    modelName + modelPath,
                    true,
                    false
                );
            }
        }
    }
}
