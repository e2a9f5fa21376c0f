/*
 * Shows a wizard step that summarizes what an export will add, update or delete in the project.
 * The panel keeps a ChangeSummaryModel as its data context. BeginLoad gives the model three of the
 * panel's text blocks and queues LoadAsync on the thread pool along with the panel's Dispatcher.
 * LoadAsync has BuildSummary fill those blocks from the DrawingExport options on that dispatcher,
 * then announces the changed properties. Options must be set before BeginLoad, and Close_Click
 * only raises Refreshed through Proceed.
 */
using PluginCore.RPC;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace App.Wizard
{
    /// <summary>
    /// Interaction logic for ProjectInfo.xaml
    /// </summary>
    public sealed partial class SyncOptionsPanel : UserControl, IExportStep, IChangeNotifier
    {
        /// <summary>
        /// Multicast handlers attached through AddClick and RemoveClick; CloseCore forwards its
        /// sender and arguments to them, and does nothing when none are attached.
        /// </summary>
        private RoutedEventHandler _click;
        private ChangedHandler _syncCompleted;

        public string Title => "title_project_info";

        /// <summary>
        /// Constant false; the step never reports Next as enabled.
        /// </summary>
        public bool NextEnabled => false;
        public DrawingExport Options
        {
            // Both accessors go through GetViewModel, so they throw when DataContext is null or
            // holds another type.
            get => GetViewModel().Options;
            set => GetViewModel().Options = value;
        }

        public ChangeSummaryModel GetViewModel()
        {
            // A direct cast: a DataContext of another type throws InvalidCastException, and a null
            // DataContext returns null.
            return (ChangeSummaryModel)this.DataContext;
        }

        public void SetViewModel(ChangeSummaryModel context)
        {
            this.DataContext = context;
        }

        public event ChangedHandler Refreshed;

        public event EventHandler OptionsChanged;

        public SyncOptionsPanel()
        {
            // The model becomes the data context before InitializeComponent builds the XAML
            // content, so that content inherits this model from the start.
            SetViewModel(new ChangeSummaryModel());
            InitializeComponent();
        }

        public void OnActivated()
        {
        }

        public void OnDeactivated()
        {
        }

        public bool IsSkipped()
        {
            return false;
        }

        public void AddClick(RoutedEventHandler handler)
        {
            _click += handler;
        }

        public void RemoveClick(RoutedEventHandler handler)
        {
            _click -= handler;
        }

        public void AddSyncCompleted(ChangedHandler handler)
        {
            _syncCompleted += handler;
        }

        public void RemoveSyncCompleted(ChangedHandler handler)
        {
            _syncCompleted -= handler;
        }

        public void BeginLoad()
        {
            // The blocks must be assigned before the background work starts, because BuildSummary
            // clears their Inlines and would throw on a null block.
            GetViewModel().AddTb = AddTextBlock;
            GetViewModel().DeleteTb = DeleteTextBlock;
            GetViewModel().UpdateTb = UpdateTextBlock;
            // Labels start out included, and Update_Clicked later follows the check box; this
            // throws if Options has not been set.
            Options.SetIncludeLabels(true);

            // The Dispatcher is passed as the work item's state object, and LoadAsync casts it
            // back to reach the UI thread, since TextBlock inlines may only be changed on the
            // thread that owns them.
            ThreadPool.QueueUserWorkItem(
                GetViewModel().LoadAsync,
                Dispatcher);
        }

        private void CloseCore(object sender, RoutedEventArgs e)
        {
            _click?.Invoke(sender, e);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Proceed();
        }

        /// <summary>
        /// Raises Refreshed with no arguments; it is public so callers can raise it without a
        /// click.
        /// </summary>
        public void Proceed()
        {
            Refreshed?.Invoke();
        }

        private void Update_Clicked(object sender, RoutedEventArgs e)
        {
            if (Options is null)
            {
                return;
            }

            // An indeterminate check box, where IsChecked is null, counts as checked.
            Options.SetIncludeLabels(((CheckBox)sender).IsChecked ?? true);
        }

        public sealed class ChangeSummaryModel : ViewModelBase, IChangeNotifier
        {
            private TextBlock _addTb;
            private TextBlock _updateTb;
            private TextBlock _deleteTb;
            private DrawingExport _options;

            /// <summary>
            /// True only when the block exists and holds at least one inline; a null block yields a
            /// lifted null comparison, which is false.
            /// </summary>
            public bool UpdateVisible => UpdateTb?.Inlines.Count > 0;
            public bool DeleteVisible => DeleteTb?.Inlines.Count > 0;
            public bool AddVisible => AddTb?.Inlines.Count > 0;
            public TextBlock AddTb
            {
                get => _addTb;
                set
                {
                    // Assigning the same instance raises nothing; otherwise both the visibility
                    // flag and the block itself are announced.
                    if (_addTb == value)
                    {
                        return;
                    }

                    _addTb = value;
                    NotifyPropertyChanged("AddVisible");
                    NotifyPropertyChanged("AddTb");
                }
            }
            public TextBlock UpdateTb
            {
                get => _updateTb;
                set
                {
                    if (_updateTb == value)
                    {
                        return;
                    }

                    _updateTb = value;
                    NotifyPropertyChanged("UpdateVisible");
                    NotifyPropertyChanged("UpdateTb");
                }
            }
            public TextBlock DeleteTb
            {
                get => _deleteTb;
                set
                {
                    if (_deleteTb == value)
                    {
                        return;
                    }

                    _deleteTb = value;
                    NotifyPropertyChanged("DeleteVisible");
                    NotifyPropertyChanged("DeleteTb");
                }
            }

            /// <summary>
            /// A plain field property that raises no change notification, unlike the TextBlock
            /// properties.
            /// </summary>
            public DrawingExport Options
            {
                get => _options;
                set
                {
                    _options = value;
                }
            }

            internal void LoadAsync(object x)
            {
                Dispatcher dispatcher = (Dispatcher)x;
                // Filling Inlines changes the block contents and the Visible results without
                // passing through any setter, so these six notifications are what prompt listeners
                // to re-read them.
                RunOnDispatcher(dispatcher, BuildSummary);
                NotifyPropertyChanged("AddTb");
                NotifyPropertyChanged("DeleteTb");
                NotifyPropertyChanged("UpdateTb");
                NotifyPropertyChanged("AddVisible");
                NotifyPropertyChanged("DeleteVisible");
                NotifyPropertyChanged("UpdateVisible");
            }

            /// <summary>
            /// Adds the text as a Run, wrapped in Bold when bold is set, then a LineBreak when br
            /// is set; for example (tb, "A", true, true) adds Bold(Run "A") followed by a
            /// LineBreak.
            /// </summary>
            private void AppendText(TextBlock tb, string text, bool br, bool bold)
            {
                if (bold)
                {
                    tb.Inlines.Add(new Bold(new Run(text)));
                }
                else
                {
                    tb.Inlines.Add(new Run(text));
                }

                if (br)
                {
                    tb.Inlines.Add(new LineBreak());
                }
            }

            private void BuildSummary()
            {
                // Clearing first keeps a repeated load from appending a second copy of the
                // summary.
                AddTb.Inlines.Clear();
                UpdateTb.Inlines.Clear();
                DeleteTb.Inlines.Clear();

                // Box paths are used only when CAD settings exist, they have a box page, and at
                // least one file is listed.
                bool hasBoxes = Options.CadSettings != null
                    && Options.CadSettings.HasBoxPage
                    && Options.Files.Any();
                Dictionary<string, string> boxIdents = new Dictionary<string, string>();
                if (hasBoxes)
                {
                    // Maps ExternalID to Path plus a backslash plus Name, so Path "boxes" and Name
                    // "b1" give "boxes\b1"; ToDictionary throws on a duplicate or null ExternalID.
                    boxIdents = Options.Files.ToDictionary(
                        x => x.ExternalID,
                        x => x.Path + "\\" + x.Name);
                }

                string boxesText;
                if (Options.IsEnabled)
                {
                    boxesText = NameFormatter.GetBoxesText(Options);

                    string boxIdentCode;
                    // The file whose ExternalID is the empty string supplies the path text for the
                    // project-level line.
                    if (hasBoxes && boxIdents.ContainsKey(string.Empty))
                    {
                        boxIdentCode = " (" + boxIdents[string.Empty];
                    }
                    else
                    {
                        boxIdentCode = string.Empty;
                    }

                    // With an image id, the view's name goes under the update header. That header
                    // lands in UpdateTb when GetBoxesText returned text and in AddTb when it
                    // returned null. If no view is found the name is null, and only boxIdentCode
                    // is shown.
                    if (Options.ImageId.HasValue)
                    {
                        string boxVersion = BasePointHelper.FindViewById(Options.Model, Options.ImageId)?.Name;

                        TextBlock target = boxesText != null ? UpdateTb : AddTb;
                        this.AppendText(target, "title_project_update", true, true);
                        this.AppendText(target, boxVersion + boxIdentCode, true, false);
                    }
                    else if (boxesText != null)
                    {
                        this.AppendText(DeleteTb, "title_project_delete", true, true);
                        if (boxIdentCode != null)
                        {
                            this.AppendText(DeleteTb, boxIdentCode, true, false);
                        }
                    }
                }

                StringBuilder elementsToAdd = new StringBuilder();
                // Only levels whose LevelCode is null are listed; each number is followed by ", "
                // and the last two characters are cut off, so numbers 3 and 5 build "3, 5, " and
                // show "3, 5".
                foreach (DrawingExport.LevelRecord rm in Options.Levels)
                {
                    if (rm.LevelCode != null)
                    {
                        continue;
                    }

                    elementsToAdd.Append(rm.LevelNumber + ", ");
                }

                if (elementsToAdd.Length > 0)
                {
                    this.AppendText(
                        AddTb,
                        "title_project_add_elms",
                        true,
                        true);
                    this.AppendText(
                        AddTb,
                        elementsToAdd.ToString(0, elementsToAdd.Length - 2),
                        true,
                        false);
                }

                string header = "title_project_add_elms";
                StringBuilder entriesToAdd = new StringBuilder();
                StringBuilder entriesToUpdate = new StringBuilder();
                StringBuilder entriesToDelete = new StringBuilder();

                // Each entry is named with its box path in parentheses when its Guid matches a
                // file id, for example "Wall (boxes\b1), ", and sorted by change kind; kinds other
                // than New, Update and Delete are ignored.
                foreach (DrawingExport.DrawingEntry package in Options.Entries)
                {
                    string identcode;

                    if (hasBoxes && boxIdents.ContainsKey(package.Guid))
                    {
                        identcode = package.Name
                            + " ("
                            + boxIdents[package.Guid]
                            + ")"
                            + ", ";
                    }
                    else
                    {
                        identcode = package.Name + ", ";
                    }

                    switch (package.Change)
                    {
                        case DrawingExport.DrawingEntry.ChangeKind.New:
                            entriesToAdd.Append(identcode);
                            break;
                        case DrawingExport.DrawingEntry.ChangeKind.Update:
                            entriesToUpdate.Append(identcode);
                            break;
                        case DrawingExport.DrawingEntry.ChangeKind.Delete:
                            entriesToDelete.Append(identcode);
                            break;
                    }
                }

                // Each non-empty list gets the bold header followed by the joined names with the
                // trailing ", " removed, in its own block.
                if (entriesToAdd.Length > 0)
                {
                    this.AppendText(AddTb, header, true, true);
                    this.AppendText(AddTb, entriesToAdd.ToString(0, entriesToAdd.Length - 2), true, false);
                }

                if (entriesToUpdate.Length > 0)
                {
                    this.AppendText(UpdateTb, header, true, true);
                    this.AppendText(UpdateTb, entriesToUpdate.ToString(0, entriesToUpdate.Length - 2), true, false);
                }

                if (entriesToDelete.Length > 0)
                {
                    this.AppendText(DeleteTb, header, true, true);
                    this.AppendText(DeleteTb, entriesToDelete.ToString(0, entriesToDelete.Length - 2), true, false);
                }
            }
        }
    }
}
