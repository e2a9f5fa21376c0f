/*
 * Shows a read-only summary, in three WPF text blocks, of what an export step will add, update and
 * delete: model versions, layers leaving shards, and shard layers grouped by their change state.
 * AfterInitialization gives the nested ViewModel the three text blocks, switches versioning on,
 * and queues ViewModel.Run on the thread pool with the control's Dispatcher. Run reads the shared
 * ExportOptions and marshals every text-block edit back through that Dispatcher, then raises
 * change notifications for the three visibility flags. The control reaches the view model only
 * through DataContext, so Options and Model depend on DataContext holding a ViewModel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace ExportIFC
{
    /// <summary>
    /// Interaction logic for Sharding.xaml
    /// </summary>
    public partial class Sharding : UserControl
    {
        /// <summary>
        /// Creates its own ViewModel before InitializeComponent, so DataContext already holds a
        /// ViewModel while the markup loads and Model can be read at once; SetViewModel can replace
        /// it later.
        /// </summary>
        public Sharding()
        {
            DataContext = new ViewModel();
            InitializeComponent();
        }

        /// <summary>
        /// Has no enter logic; the summary is built in AfterInitialization, not each time the step
        /// is shown.
        /// </summary>
        public void OnEnter()
        {
        }

        /// <summary>
        /// Has no leave logic; nothing built by Run is cleared or cancelled here.
        /// </summary>
        public void OnLeave()
        {
        }

        /// <summary>
        /// Fixed step caption, marking this as step five of six.
        /// </summary>
        public string Title => "5/6 BIM Model";

        /// <summary>
        /// Always false, so backward navigation is never offered from this step.
        /// </summary>
        public bool PreviousEnabled
        {
            get
            {
                return
                    false;
            }
        }

        [SuppressMessage(
            "Microsoft.Usage",
            "CA2214"),
         SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502")]
        public bool NextEnabled
        {
            // Always false, regardless of what Run has written to the text blocks.
            get
            {
                return
                    false;
            }
        }

        [SuppressMessage(
            "Microsoft.Usage",
            "CA2214")]
        public ExportOptions Options
        {
            // Forwards to the view model, so control and view model share one ExportOptions
            // instance; it throws if DataContext holds a non-ViewModel, and fails with a null
            // reference if DataContext is null.
            get
            {
                return
                    Model.Options;
            }
            set
            {
                Model
                    .Options =
                    value;
            }
        }

        /// <summary>
        /// Direct cast: any DataContext that is not a ViewModel throws InvalidCastException here
        /// and in every member that goes through Model.
        /// </summary>
        public ViewModel Model =>
            ((ViewModel)DataContext);

        /// <summary>
        /// Replaces the view model; the text blocks and Options of the old one are not carried
        /// over, so call this before AfterInitialization.
        /// </summary>
        public void SetViewModel(ViewModel model)
        {
            this.DataContext =
                model;
        }

        public event System.Windows.RoutedEventHandler Checked;

        public event Action PreviousFocusRequested;

        public event Action NextFocusRequested;

        public event EventHandler TimeoutChanged;

        /// <summary>
        /// Raises NextFocusRequested rather than moving focus itself; handlers decide where focus
        /// goes, and nothing happens if none are attached.
        /// </summary>
        public void FocusTable()
        {
            NextFocusRequested?.Invoke();
        }

        /// <summary>
        /// Must run after InitializeComponent, so the text blocks exist, and after Options is set,
        /// since SetVersioningMode is called on it and Run reads it.
        /// </summary>
        public void AfterInitialization()
        {
            // Each assignment raises visibility notifications in the setter; these run before Run
            // fills anything, so all three flags are still false at this point.
            Model.AddTb =
                AddText;

            Model.DeleteTb =
                DeleteText;

            Model.UpdateTb =
                UpdateText;

            // Versioning starts on each time this runs; the check box handler may turn it off
            // later.
            Options
            .SetVersioningMode(true);

            // Run matches WaitCallback (one object argument), so the Dispatcher travels as the
            // work item's state and Run casts it back to reach the UI thread.
            System.Threading
                .ThreadPool
                .QueueUserWorkItem(
                    Model
                    .Run,
                    this
                    .Dispatcher);
        }

        /// <summary>
        /// Passes the routed Checked event on to outside subscribers with the original sender and
        /// arguments; it does nothing when no one has subscribed.
        /// </summary>
        void Sharding_Checked(
            object sender,
            System.Windows.RoutedEventArgs e)
        {
            if (Checked != null)
            {
                Checked(
                    sender,
                    e);
            }
        }

        /// <summary>
        /// Unloading the control raises NextFocusRequested through FocusTable.
        /// </summary>
        void Sharding_Unloaded(
            object sender,
            System.Windows.RoutedEventArgs e)
        {
            FocusTable();
        }

        /// <summary>
        /// Maps the check box to versioning mode; it is skipped entirely when Options is null.
        /// </summary>
        void VersioningChecked(
            object sender,
            System.Windows.RoutedEventArgs e)
        {
            CheckBox checkbox =
                sender as CheckBox;

            if (Options != null)
            {
                bool?
                    isChecked =
                    checkbox.IsChecked;

                // An indeterminate (null) check state is treated as checked, so versioning stays
                // on unless the box is explicitly cleared.
                if (isChecked == null)
                {
                    Options
                    .SetVersioningMode(true);
                }
                else
                {
                    Options
                    .SetVersioningMode(
                        isChecked.Value);
                }
            }
        }

        /// <summary>
        /// Holds the three output text blocks and the export options; each *Visible flag is true
        /// only when its block exists and has at least one inline.
        /// </summary>
        public sealed class ViewModel : NotifierBase
        {
            TextBlock addTb;

            /// <summary>
            /// Returns false both when UpdateTb is null and when its inline list is empty.
            /// </summary>
            public bool UpdateVisible
            {
                get
                {
                    if (UpdateTb == null)
                    {
                        return
                            false;
                    }
                    else
                    {
                        TextBlock
                            addTb =
                            UpdateTb;

                        if (addTb == null)
                        {
                            return
                                false;
                        }
                        else
                        {
                            return
                                addTb
                            .Inlines
                            .Count > 0;
                        }
                    }
                }
            }

            /// <summary>
            /// Same rule as AddVisible, applied to DeleteTb.
            /// </summary>
            public bool DeleteVisible
            {
                get
                {
                    TextBlock
                        addTb =
                        DeleteTb;

                    if (addTb == null)
                    {
                        return
                            false;
                    }
                    else
                    {
                        return
                            addTb
                            .Inlines
                            .Count > 0;
                    }
                }
            }

            /// <summary>
            /// True once Run has placed any inline in AddTb; a null block counts as hidden.
            /// </summary>
            public bool AddVisible
            {
                get
                {
                    TextBlock
                        addTb =
                        AddTb;

                    if (addTb == null)
                    {
                        return
                            false;
                    }
                    else
                    {
                        return
                            addTb
                            .Inlines
                            .Count > 0;
                    }
                }
            }

            public TextBlock AddTb
            {
                get
                {
                    return
                        addTb;
                }
                // Notifies only when the reference actually changes, so assigning the same block
                // again raises no events.
                set
                {
                    if (addTb != value)
                    {
                        addTb =
                            value;

                        OnPropertyChanged(
                            "AddVisible");

                        OnPropertyChanged(
                            "DeleteVisible");
                    }
                }
            }

            TextBlock updateTb;

            public TextBlock UpdateTb
            {
                get
                {
                    return
                        updateTb;
                }
                // As with AddTb, listeners are told only when a different block is assigned.
                set
                {
                    if (updateTb != value)
                    {
                        updateTb =
                            value;

                        OnPropertyChanged(
                            "UpdateVisible");

                        OnPropertyChanged(
                            "DeleteVisible");
                    }
                }
            }

            TextBlock deleteTb;

            public TextBlock DeleteTb
            {
                get
                {
                    return
                        deleteTb;
                }
                // Reference comparison only; inline changes made by Run are reported by Run
                // itself, not by this setter.
                set
                {
                    if (deleteTb != value)
                    {
                        deleteTb =
                            value;

                        OnPropertyChanged(
                            "UpdateVisible");

                        OnPropertyChanged(
                            "DeleteVisible");
                    }
                }
            }

            ExportOptions options;

            /// <summary>
            /// Plain field with no change notification; setting it does not rebuild the text, which
            /// only happens when Run is called.
            /// </summary>
            public ExportOptions Options
            {
                get
                {
                    return
                        options;
                }
                set
                {
                    options =
                        value;
                }
            }

            /// <summary>
            /// Rebuilds all three summaries from scratch on the dispatcher; the three blocks and
            /// Options must be non-null, or the first Clear or options read throws.
            /// </summary>
            internal override void Run(
                object callBack)
            {
                InvokeOnDispatcher(
                    (Dispatcher)callBack,
                    delegate ()
                    {
                        // Clears earlier output so a repeated Run replaces the summary instead of
                        // appending to it.
                        AddTb
                        .Inlines
                        .Clear();

                        UpdateTb
                        .Inlines
                        .Clear();

                        DeleteTb
                        .Inlines
                        .Clear();

                        // File names are shown only when a PririLorFile is set, it has a box page,
                        // and PririLorFiles holds at least one entry; if any of these fails, names
                        // are shown bare.
                        bool
                            boxHandle =
                            Options
                            .PririLorFile !=
                            null
                            &&
                            Options
                            .PririLorFile
                            .HasBoxPage
                            &&
                            Options
                            .PririLorFiles
                            .Any();

                        Dictionary<string, string>
                            fileNames =
                            new Dictionary<string, string>();

                        if (boxHandle)
                        {
                            // Maps ExternalID to "Path/Name"; ToDictionary throws if two entries
                            // share an ExternalID or if an ExternalID is null.
                            fileNames =
                                Options
                                .PririLorFiles
                                .ToDictionary(
                                    asm =>
                                    asm.ExternalID,
                                    asm =>
                                    asm
                                    .Path +
                                    "/" +
                                    asm.Name);
                        }

                        string
                            shardId,
                            addType,
                            versionType;

                        // The open/close-model lines appear only in versioning mode; the layer
                        // sections below are written either way.
                        if (
                            Options
                            .VersioningMode)
                        {
                            shardId =
                                Utilities
                                .GetOperationId(
                                    Options);

                            // The entry keyed by the empty string is the file suffix used for the
                            // model line; without it the model line has no suffix.
                            if (
                                boxHandle
                                &&
                                fileNames
                                .ContainsKey(
                                    string.Empty))
                            {
                                versionType =
                                    ": " +
                                    fileNames[
                                        string.Empty];
                            }
                            else
                            {
                                versionType =
                                    string.Empty;
                            }

                            addType =
                                versionType;

                            // With a VersionId the model is reported as opened: in AddTb when
                            // GetOperationId returned null, otherwise in UpdateTb.
                            if (
                                Options
                                .VersionId != null)
                            {
                                // Null-conditional: if GetModelVersion returns null, the name is
                                // null and the concatenation below prints only versionType.
                                string
                                    dummy =
                                    CalbedexApi
                                    .GetModelVersion(
                                        Options
                                        .CalbedexProject,
                                        Options
                                        .VersionId
                                        .Value)?.Name;

                                AddTextLine(
                                    shardId ==
                                    null
                                    ? AddTb
                                    : UpdateTb,
                                    "Open Model",
                                    true,
                                    true);

                                AddTextLine(
                                    shardId ==
                                    null
                                    ? AddTb
                                    : UpdateTb,
                                    dummy +
                                    versionType,
                                    true,
                                    false);
                            }
                            else
                            {
                                // Without a VersionId, "Close Model" is written only when an
                                // operation id exists; with neither, no model lines appear at all.
                                if (
                                    shardId !=
                                    null)
                                {
                                    AddTextLine(
                                        DeleteTb,
                                        "Close Model",
                                        true,
                                        true);

                                    // versionType is set on both branches above, so when boxHandle
                                    // is false this writes an empty run plus a line break.
                                    if (
                                        addType !=
                                        null)
                                    {
                                        AddTextLine(
                                            DeleteTb,
                                            addType,
                                            true,
                                            false);
                                    }
                                }
                            }
                        }

                        var
                            addMsg =
                            new StringBuilder();

                        // Entries whose Layer is null are gathered as "name, " pieces into a
                        // single comma-separated list.
                        foreach (var
                            copy in
                            Options
                            .LayerInShards)
                        {
                            if (
                                copy
                                .Layer
                                ==
                                null)
                            {
                                addMsg
                                .Append(
                                    copy
                                    .Name +
                                    ", ");
                            }
                        }

                        // The list goes into AddTb under a bold "Remove From Shard" heading only
                        // if at least one such entry was found.
                        if (
                            addMsg
                            .Length >
                            0)
                        {
                            AddTextLine(
                                AddTb,
                                "Remove From Shard",
                                true,
                                true);

                            // Cuts the trailing ", ": for entries "A" and "B" the builder holds
                            // "A, B, " (length 6), and ToString(0, 4) yields "A, B".
                            AddTextLine(
                                AddTb,
                                addMsg
                                .ToString(
                                    0,
                                    addMsg
                                    .Length -
                                    2),
                                true,
                                false);
                        }

                        // All three sections share this heading; which block a section lands in
                        // tells add, update and delete apart.
                        string
                            headingText =
                            "Shard";

                        var
                            layersAdd =
                            new StringBuilder();

                        var
                            layersUpdate =
                            new StringBuilder();

                        var
                            layersDelete =
                            new StringBuilder();

                        // Sorts each layer into one of three builders by DalluxChange; any state
                        // other than New, Update or Delete is skipped.
                        foreach (
                        var
                        layer
                            in
                            Options
                            .LayersToAddOrUpdate)
                        {
                            string
                                classType;

                            // Appends ": " and the mapped file path only when boxHandle is true
                            // and the layer's PririLorFileId has an entry; otherwise just the
                            // layer name.
                            if (
                                boxHandle &&
                                fileNames
                                .ContainsKey(
                                    layer
                                    .PririLorFileId))
                            {
                                classType =
                                    layer
                                    .Name +
                                    ": " +
                                    fileNames[
                                        layer
                                        .PririLorFileId] +
                                    ", ";
                            }

                            else
                            {
                                classType =
                                    layer
                                    .Name +
                                    ", ";
                            }

                            switch (
                                layer
                                .DalluxChange)
                            {
                                case
                                ExportOptions
                                .ShardLayer
                                .DalluxState
                                .New:

                                    layersAdd
                                        .Append(
                                        classType);

                                    break;

                                case
                                ExportOptions
                                .ShardLayer
                                .DalluxState
                                .Update:

                                    layersUpdate
                                        .Append(
                                        classType);

                                    break;

                                case
                                ExportOptions
                                .ShardLayer
                                .DalluxState
                                .Delete:

                                    layersDelete
                                        .Append(
                                        classType);

                                    break;
                            }
                        }

                        // Each section is written only when its builder is non-empty, and then its
                        // trailing ", " is cut as in the removal list above.
                        if (
                            layersAdd
                            .Length >
                            0)
                        {
                            AddTextLine(
                                AddTb,
                                headingText,
                                true,
                                true);

                            AddTextLine(
                                AddTb,
                                layersAdd
                                .ToString(
                                    0,
                                    layersAdd
                                    .Length -
                                    2),
                                true,
                                false);
                        }

                        // Updated layers go to UpdateTb, which is what makes UpdateVisible true.
                        if (
                            layersUpdate
                            .Length >
                            0)
                        {
                            AddTextLine(
                                UpdateTb,
                                headingText,
                                true,
                                true);

                            AddTextLine(
                                UpdateTb,
                                layersUpdate
                                .ToString(
                                    0,
                                    layersUpdate
                                    .Length -
                                    2),
                                true,
                                false);
                        }

                        // Deleted layers go to DeleteTb under the same "Shard" heading.
                        if (
                            layersDelete
                            .Length >
                            0)
                        {
                            AddTextLine(
                                DeleteTb,
                                headingText,
                                true,
                                true);

                            AddTextLine(
                                DeleteTb,
                                layersDelete
                                .ToString(
                                    0,
                                    layersDelete
                                    .Length -
                                    2),
                                true,
                                false);
                        }
                    }
                    );

                // Raised after the InvokeOnDispatcher call so that bound visibility is re-read
                // from the blocks once they have been filled.
                OnPropertyChanged(
                    "AddVisible");

                OnPropertyChanged(
                    "DeleteVisible");

                OnPropertyChanged(
                    "UpdateVisible");
            }

            /// <summary>
            /// Appends text as a Run, wrapped in Bold when bold is true, then a LineBreak when line
            /// is true; each call in Run passes line as true, so every heading and list sits on its
            /// own line.
            /// </summary>
            void AddTextLine(
                TextBlock block,
                string text,
                bool line,
                bool bold)
            {
                if (!bold)
                {
                    block
                    .Inlines
                    .Add(
                        new Run(
                            text));
                }
                else
                {
                    block
                    .Inlines
                    .Add(
                        new Bold(
                            new Run(
                                text)));
                }

                if (line)
                {
                    block
                    .Inlines
                    .Add(
                        new LineBreak());
                }
            }
        }
    }
}
