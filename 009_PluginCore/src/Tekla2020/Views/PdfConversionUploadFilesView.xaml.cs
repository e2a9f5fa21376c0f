/*
 * A WPF wizard page that lists the files a client call returns for upload. It lets the user pick a
 * folder for new files, a package, statuses and property values, then checks the choices and
 * writes them into the shared options object. A reload starts in __nee1c956a0b1dda5ba8426868 on
 * the view, which clears the list and queues the view model's loader on the thread pool, passing
 * the view's Dispatcher as state. The view relays the view model's NextEnabled notifications,
 * which are posted through an AsyncOperation, to its own nextClicked subscribers.
 * __nd43b55111f5ae0f8e6ed0e29 runs the local and server checks in order, fills Options only after
 * all of them pass, and then fires lockAndClosePage.
 */
namespace a
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using Calbedex.Plugins.Core.RPC;

    public partial class PdfConversionUploadFilesView : UserControl, aoe, auo
    {
        /// <summary>
        /// Cleared when a reload starts, and set again once FilesDataGrid_TargetUpdated has applied
        /// the filter combo selections to freshly bound data.
        /// </summary>
        private bool filesLoaded;
        private string selectedText = string.Empty;
        /// <summary>
        /// Emptied each time the grid's bound data updates, so entries never carry over from one
        /// loaded list to the next.
        /// </summary>
        private List<ComboBox> multipleComboBoxes = new List<ComboBox>();
        /// <summary>
        /// Combo boxes whose SelectedIndex is restored from Options.qzu, keyed by each combo's
        /// Name, after every grid data update.
        /// </summary>
        private List<ComboBox> fileTypeFilterComboBoxes = new List<ComboBox>();

        /// <summary>
        /// These two are static, so they are shared by every instance of the view rather than held
        /// per page.
        /// </summary>
        public static ComboBox ComboBoxToChange;
        public static string ComboBoxSelectedText;

        /// <summary>
        /// Backing delegate for the axt event. The commit method does nothing while this is null,
        /// and it invokes the delegate as its very last step, after Options have been filled.
        /// </summary>
        private axt lockAndClosePage;
        /// <summary>
        /// Backing delegate for the EventHandler event. The constructor forwards every
        /// NextEnabledChanged notification from the view model to whatever is stored here.
        /// </summary>
        private EventHandler nextClicked;

        /// <summary>
        /// Mirrors the grid's current selection and is rebuilt on each SelectionChanged.
        /// ChangeFolderButton_Click applies a new folder only to the entries in it whose NewToBox
        /// is true.
        /// </summary>
        public List<PdfConversionUploadFilesView.UploadViewModel.FileItem> SelectedFiles = new List<PdfConversionUploadFilesView.UploadViewModel.FileItem>();

        /// <summary>
        /// The view model must be set as DataContext before subscribing, because GetViewModel reads
        /// it back and the subscription call needs a non-null instance. The relay lambda copies
        /// nextClicked into a local before the null check, so a concurrent unsubscribe cannot empty
        /// it between the check and the call.
        /// </summary>
        public PdfConversionUploadFilesView()
        {
            InitializeComponent();

            SetViewModel(new PdfConversionUploadFilesView.UploadViewModel());

            GetViewModel().AddNextEnabledChanged(
                (sender, e) =>
                {
                    EventHandler handler = nextClicked;

                    if (handler == null)
                        return;

                    handler(sender, e);
                });
        }

        /// <summary>
        /// Passes straight through to the view model's Options. The setter does nothing while
        /// DataContext holds no view model.
        /// </summary>
        public dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd Options
        {
            get { return GetViewModel().Options; }
            set
            {
                if (GetViewModel() == null)
                    return;

                GetViewModel().Options = value;
            }
        }

        public void __n36d46b6bcacd023fa14643bd()
        {
        }

        public string Title
        {
            get { return "Upload Schedule"; }
        }

        /// <summary>
        /// Reads the view model's flag. The loader sets it to false while a load runs and back to
        /// true only when the client call succeeded.
        /// </summary>
        public bool NextEnabled
        {
            get { return GetViewModel().NextEnabled; }
        }

        /// <summary>
        /// Exposes the result of CanContinue.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool __n2c32810a4bafe4704005a507()
        {
            return CanContinue();
        }

        /// <summary>
        /// A hard cast of DataContext: it throws InvalidCastException if DataContext holds another
        /// type, and returns null if DataContext is null.
        /// </summary>
        public PdfConversionUploadFilesView.UploadViewModel GetViewModel()
        {
            return (PdfConversionUploadFilesView.UploadViewModel)this.DataContext;
        }

        public void SetViewModel(PdfConversionUploadFilesView.UploadViewModel viewModel)
        {
            // Sets new the DataContext for this Class
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Adding a handler uses a compare-exchange loop. It reads the current delegate, builds the
        /// combined one, and retries if another thread swapped the field in between, so concurrent
        /// adds and removes don't lose handlers.
        /// </summary>
        public event axt dje_qCKDLZV4UA7H3ZSY7ZNRW4BW5AW_ejd
        {
            add { axt current; axt combined; do { current = lockAndClosePage; combined = (axt)Delegate.Combine(current, value); } while (System.Threading.Interlocked.CompareExchange(ref lockAndClosePage, combined, current) != current); }
            remove { axt current; axt remaining; do { current = lockAndClosePage; remaining = (axt)Delegate.Remove(current, value); } while (System.Threading.Interlocked.CompareExchange(ref lockAndClosePage, remaining, current) != current); }
        }

        /// <summary>
        /// The same lock-free add and remove pattern as the event above, applied to nextClicked.
        /// </summary>
        public event EventHandler dje_qFWQLD3A4FY8WA7FM4CAKLT9WFX_ejd
        {
            add { EventHandler current; EventHandler combined; do { current = nextClicked; combined = (EventHandler)Delegate.Combine(current, value); } while (System.Threading.Interlocked.CompareExchange(ref nextClicked, combined, current) != current); }
            remove { EventHandler current; EventHandler remaining; do { current = nextClicked; remaining = (EventHandler)Delegate.Remove(current, value); } while (System.Threading.Interlocked.CompareExchange(ref nextClicked, remaining, current) != current); }
        }

        /// <summary>
        /// Returns true when Options.qzm is null or its HasBoxPage is false. Otherwise it returns
        /// false if any Options.qzd entry has rbu equal to Delete, and else returns the negation of
        /// Options.qyw. Example: with HasBoxPage true, no Delete entries and qyw false, the result
        /// is true; with qyw true instead, the result is false.
        /// </summary>
        private bool CanContinue()
        {
            if (GetViewModel().Options.qzm != null && GetViewModel().Options.qzm.HasBoxPage)
            {
                if (GetViewModel().Options.qzd.Any(p => p.rbu != dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.dje_q8XRPFFPZHDHX284QR3DJQEEKL7FF2S5XNGLU2AGK2SJH33DPT3MQ_ejd.dje_qNRRDK8HG4QD7EYEHWJ2K2BPNUHQC9HSXSDENHQ3LT5RVLSGNTGPQ_ejd.Delete))
                {
                    return false;
                }

                if (!GetViewModel().Options.qyw)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        public void __nd46956cb6753db69754519aa()
        {
        }

        /// <summary>
        /// Commit step for the page. It stops silently when nobody listens on lockAndClosePage or
        /// no list has loaded. The order matters: ValidateFiles runs before the server call, server
        /// errors are handled before the dropdown-property check, and Options are changed only
        /// after every check passes, so any failed check leaves Options as they were.
        /// </summary>
        public void __nd43b55111f5ae0f8e6ed0e29()
        {
            if (lockAndClosePage == null || GetViewModel().List == null)
                return;

            // Takes a snapshot of each row through FileItem.File, which builds a new PririLorFile
            // on each read, so later edits to the rows don't change this list.
            var pririLorFiles = GetViewModel().List?.Select(item => item.File).ToList();

            List<string> messages;
            try
            {
                if (!ValidateFiles(pririLorFiles))
                    return;

                // Entries whose rbu is Delete contribute their rbx keys, which are passed to the
                // client check as its second argument.
                var exRef = GetViewModel().Options.qzd.Where(p => p.rbu == dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.dje_q8XRPFFPZHDHX284QR3DJQEEKL7FF2S5XNGLU2AGK2SJH33DPT3MQ_ejd.dje_qNRRDK8HG4QD7EYEHWJ2K2BPNUHQC9HSXSDENHQ3LT5RVLSGNTGPQ_ejd.Delete);

                messages = exRef.Select(p => p.rbx).ToList();

                // Client is the instance created by the most recent load. Options.raa and false
                // are passed through unchanged.
                var validationResult = GetViewModel().Client.oqm(pririLorFiles, messages, Options.raa, false);

                List<string> validationErrors, validationWarnings;
                
                if (validationResult != null)
                {
                    validationErrors = validationResult.errors;
                    validationWarnings = validationResult.warnings;

                    // Any error blocks the commit, with one exception: when Options.qzb is set and
                    // the only error is the ValueExistsOnServer string. Example: qzb true with
                    // errors [ValueExistsOnServer] passes. qzb true with that error plus one more
                    // shows both errors and stops. qzb false stops on any error at all.
                    if (validationErrors != null && validationErrors.Any())
                    {
                        if (!Options.qzb)
                        {
                            System.Windows.MessageBox.Show(string.Join("\r\n", validationErrors));
                            return;
                        }

                        else if (validationErrors.Count() > 1 || !validationErrors.Contains(Calbedex.Plugins.Tekla.Strings.ValueExistsOnServer))
                        {
                            System.Windows.MessageBox.Show(string.Join("\r\n", validationErrors));
                            return;
                        }
                    }

                    // Warnings are shown to the user but never stop the commit.
                    if (validationWarnings != null && validationWarnings.Any())
                    {
                        System.Windows.MessageBox.Show(string.Join("\r\n", validationWarnings));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during the checks is logged through ama.jwd with the exception,
                // reported by a message box chosen by exception type, and the commit is abandoned.
                var exception = ex;

                ama.jwd("Upload Error: " + exception.Message, exception);

                if (exception is aro.arp)
                    System.Windows.MessageBox.Show(exception.Message);

                if (exception is aro.arq)
                    System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.ErrorKeyCreationFailDictionaryKeyEmpty);
                else
                    System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.ErrorWhileCheckingFilesInBox);

                return;
            }
            // Flattens the properties of all rows. The first property that has dropdown choices
            // but no DisplayValue stops the commit with a message naming that property. Properties
            // without dropdown values are not checked here.
            var properties = GetViewModel().List.SelectMany(p => p.Properties);

            foreach (var property in properties)
            {
                if (property.DropdownValues.Count > 0 && property.DisplayValue == null)
                {
                    System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.BoxPropertyNullOnField + property.Property.PropertyName + Calbedex.Plugins.Tekla.Strings.PleaseSetValue);

                    return;
                }
            }

            // Reached only after all checks pass. qzv is emptied, and qzn, qzq, qzs and qzr are
            // overwritten; qzr is null when no package is selected.
            Options.qzv.Clear();

            GetViewModel().Options.qzn = pririLorFiles;
            GetViewModel().Options.qzq = null;
            GetViewModel().Options.qzs = GetViewModel().LogMessage;
            GetViewModel().Options.qzr = (bjg?)GetViewModel().SelectedPackage?.PackageId;

            // The last step, so subscribers see Options already filled in.
            lockAndClosePage?.Invoke();
        }

        /// <summary>
        /// Runs local checks in a fixed order and stops at the first failure, showing one message
        /// box. The checks are: blank names, names flagged by abs.hgk, a missing package when one
        /// is required, files without a FolderID, model files with a disallowed extension, drawing
        /// files with a disallowed extension, and names that equal an allowed extension exactly.
        /// </summary>
        private bool ValidateFiles(List<PririLorFile> pririLorFiles)
        {
            if (pririLorFiles.Any(p => String.IsNullOrWhiteSpace(p.Name)))
            {
                System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.UploadFileNameEmpty);

                return false;
            }

            foreach (var pririLorFile in pririLorFiles)
            {
                // When abs.hgk returns true, the name counts as invalid. The first such name is
                // reported in the message, and the check ends there.
                if (!abs.hgk(pririLorFile.Name))
                    continue;

                System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.FileName + pririLorFile.Name + Calbedex.Plugins.Tekla.Strings.FileNameContainsInvalidChars, Calbedex.Plugins.Tekla.Strings.InvalidChars);

                return false;
            }

            // A package is needed only when PackagesRequired is set; the loader copies that flag
            // from the client response.
            if (GetViewModel().PackagesRequired && GetViewModel().SelectedPackage == null)
            {
                System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.NoPackageSelected);

                return false;
            }

            // Every file needs a FolderID. Rows take it from the load response, and
            // ChangeFolderButton_Click can set it on selected new rows.
            if (pririLorFiles.Any(p => !p.FolderID.HasValue))
            {
                System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.MissingFolderSelection);

                return false;
            }

            // The message names the single allowed extension, or lists all of them joined with
            // Separator2 when there are several.
            if (pririLorFiles.Any(HasInvalidModelExtension))
            {
                System.Windows.MessageBox.Show(GetViewModel().Options.qzm.AllowedModelExtension.Count == 1 ? (Calbedex.Plugins.Tekla.Strings.OnlyExtensionValidForModelFiles + GetViewModel().Options.qzm.AllowedModelExtension.Single()) : (Calbedex.Plugins.Tekla.Strings.OnlyExtensionsValidForModelFiles + string.Join(Calbedex.Plugins.Tekla.Deviations.Abc.Separator2, GetViewModel().Options.qzm.AllowedModelExtension)));

                return false;
            }

            // Every non-model file must end with one of the allowed drawing extensions.
            // string.EndsWith with a string argument compares by the current culture and is
            // case-sensitive, so a name that differs from an allowed extension only in letter case
            // fails.
            if (pririLorFiles.Any(p => !p.ModelFile && !GetViewModel().Options.qzm.AllowedDrawingExtension.Any(x => p.Name.EndsWith(x))))
            {
                System.Windows.MessageBox.Show(GetViewModel().Options.qzm.AllowedDrawingExtension.Count() == 1 ? (Calbedex.Plugins.Tekla.Strings.OnlyExtensionValidForDrawingFiles + GetViewModel().Options.qzm.AllowedDrawingExtension.Single()) : (Calbedex.Plugins.Tekla.Strings.OnlyExtensionsValidForDrawingFiles + string.Join(Calbedex.Plugins.Tekla.Deviations.Abc.Separator2, GetViewModel().Options.qzm.AllowedDrawingExtension)));

                return false;
            }

            // Catches a name made up of nothing but an allowed extension. Such a name passes the
            // EndsWith checks above, since it ends with itself, so it needs this separate test and
            // is reported with the empty-name message.
            if (pririLorFiles.Any(IsExtensionOnly))
            {
                System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.UploadFileNameEmpty);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts a reload. It derives TeklaFileName from ajd.jdm of Options.qyr, clears the list
        /// and resets filesLoaded. It then queues the view model's loader on the thread pool,
        /// passing this view's Dispatcher as the state object.
        /// </summary>
        public void __nee1c956a0b1dda5ba8426868()
        {
            string fileName = ajd.jdm(GetViewModel().Options.qyr);

            // PdfExtension is appended unless Options.qyx is set. Example: if jdm returns "Plan"
            // and qyx is false, the name becomes "Plan" followed by PdfExtension.
            GetViewModel().TeklaFileName = Options.qyx ? fileName : fileName + Extensions.PdfExtension;

            GetViewModel().List = null;
            // Reset here so that the next TargetUpdated marks the new list as loaded.
            filesLoaded = false;

            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetViewModel().__nee1c956a0b1dda5ba8426868), this.Dispatcher);
        }

        /// <summary>
        /// Opens a folder picker over the loaded Folders, shown through sn.fjg().fjp. When qlu
        /// returns null afterwards, nothing changes. Otherwise every selected row that is NewToBox
        /// gets the folder ID from qlu and the path from qlz; rows that already have a MasterID
        /// keep their folder.
        /// </summary>
        private void ChangeFolderButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new dje_qM9D3AETG44HMLJJENFFLYRB2TYHJWFJT3MP2R4QUMNR76NAKMRVKNED7V7KZX4RSVQEJJTSWQWD53L42NUE7PGPWUBG2LZNVQYE7YUQ_ejd(GetViewModel().Folders);

            sn.fjg().fjp(dialog, null, null);

            if (dialog.qlu() == null)
                return;

            var path = dialog.qlz();
            var folderId = dialog.qlu()?.ID;

            foreach (var file in SelectedFiles.Where(p => p.NewToBox))
            {
                file.FolderID = folderId;
                file.Path = path;
            }
        }

        /// <summary>
        /// Runs when a binding on the grid pushes new data, and does nothing if the grid has no
        /// items. Each filter combo gets back its saved choice from Options.qzu by Name, with index
        /// 0 as the fallback when the saved text is not among its items, since IndexOf returns -1.
        /// A combo with no saved entry gets index 2 if its Name equals the StringTable entry, and
        /// index 0 otherwise.
        /// </summary>
        private void FilesDataGrid_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;

            if (dataGrid?.Items.Count < 1)
                return;


            if (fileTypeFilterComboBoxes != null)
            {
                foreach (var combo in fileTypeFilterComboBoxes)
                {
                    if (!Options.qzu.ContainsKey(combo.Name))
                    {
                        combo.SelectedIndex = combo.Name.Equals(StringTable.GetString(-822604429)) ? 2 : 0;
                        continue;
                    }

                    int index = combo.Items.IndexOf(Options.qzu[combo.Name]);

                    combo.SelectedIndex = index != -1 ? index : 0;
                }
            }

            multipleComboBoxes.Clear();
            filesLoaded = true;
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so combo boxes inside the cells also raise
        /// it here. Only a change to the grid's own selection rebuilds SelectedFiles.
        /// </summary>
        private void FilesDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != sender)
                return;

            var selectedItems = FilesDataGrid.SelectedItems;

            SelectedFiles.Clear();

            foreach (object item in selectedItems)
            {
                SelectedFiles.Add(item as PdfConversionUploadFilesView.UploadViewModel.FileItem);
            }
        }

        /// <summary>
        /// Holds the page state for binding and does the loading work off the UI thread. Setters
        /// that change a value raise a notification through __n4e27afe3371791e03091befd, and the
        /// NextEnabled setter also posts RaiseNextEnabledChanged through asyncOperation.
        /// </summary>
        public sealed class UploadViewModel : bjh, auo
        {
            private string logMessage;
            private bool nextEnabled;
            private int selectedIndex = -1;
            private bool showPackages;
            private bool showUploadLogTextBox;
            private ju<PdfConversionUploadFilesView.UploadViewModel.FileItem> list;

            private PdfConversionUploadFilesView.UploadViewModel.PackageItem selectedPackage;
            private List<PdfConversionUploadFilesView.UploadViewModel.PackageItem> selectablePackages;
            private List<string> comboBoxItems;

            private List<string> comboBoxItems2 = new List<string>();

            private bool packagesRequired;

            /// <summary>
            /// Plain fields set near the end of a successful load; they raise no change
            /// notification.
            /// </summary>
            public bool HasVersions;
            public bool StatusColumnVisible;

            private dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd options;
            private string teklaFileName;
            private System.EventHandler nextEnabledChanged;
            private System.EventHandler notificationHandler;

            /// <summary>
            /// Replaced with a new aro on every load, and used again by the commit check.
            /// </summary>
            public aro Client;

            public List<PririLorColumn> Columns;
            public List<PririLorFolder> Folders;

            /// <summary>
            /// Maps each qzd entry's rbx to its rbw and is rebuilt on every load. Dictionary.Add
            /// throws if two entries share the same rbx.
            /// </summary>
            public Dictionary<string, string> ItemNames = new Dictionary<string, string>();
            public List<PririLorProperty> FileProperties;

            /// <summary>
            /// AsyncOperationManager captures SynchronizationContext.Current of the thread that
            /// constructs the view model. Post then runs callbacks on that context, even when
            /// NextEnabled is set from the thread-pool loader.
            /// </summary>
            private System.ComponentModel.AsyncOperation asyncOperation = System.ComponentModel.AsyncOperationManager.CreateOperation(null);

            public UploadViewModel()
            {
            }

            /// <summary>
            /// The comparison is by reference, so assigning the same collection again raises
            /// nothing; the loader assigns a new collection whenever it has rows.
            /// </summary>
            public ju<PdfConversionUploadFilesView.UploadViewModel.FileItem> List
            {
                get { return list; }
                set
                {
                    if (list == value)
                        return;

                    list = value;
                    __n4e27afe3371791e03091befd(nameof(List));
                }
            }

            /// <summary>
            /// Only a real change notifies. The NextEnabledChanged handlers run through
            /// asyncOperation.Post on the captured context rather than inline on the thread that
            /// set the value.
            /// </summary>
            public bool NextEnabled
            {
                get { return nextEnabled; }
                set
                {
                    if (nextEnabled == value)
                        return;

                    nextEnabled = value;
                    __n4e27afe3371791e03091befd(nameof(NextEnabled));
                    asyncOperation.Post(new System.Threading.SendOrPostCallback(RaiseNextEnabledChanged), null);
                }
            }

            /// <summary>
            /// Unlike most setters here, this one raises no change notification.
            /// </summary>
            public bool PackagesRequired
            {
                get { return packagesRequired; }
                set { packagesRequired = value; }
            }


            public bool ShowPackages
            {
                get { return showPackages; }
                set
                {
                    if (showPackages == value)
                        return;

                    showPackages = value;
                    __n4e27afe3371791e03091befd(nameof(ShowPackages));
                }
            }

            public bool ShowUploadLogTextBox
            {
                get { return showUploadLogTextBox; }
                set
                {
                    if (showUploadLogTextBox == value)
                        return;

                    showUploadLogTextBox = value;
                    __n4e27afe3371791e03091befd(nameof(ShowUploadLogTextBox));
                }
            }

            public dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd Options
            {
                get { return options; }
                set { options = value; }
            }

            public string TeklaFileName
            {
                get { return teklaFileName; }
                set { teklaFileName = value; }
            }

            public string LogMessage
            {
                get { return logMessage; }
                set
                {
                    if (logMessage == value)
                        return;

                    logMessage = value;
                    __n4e27afe3371791e03091befd(nameof(LogMessage));
                }
            }

            public PdfConversionUploadFilesView.UploadViewModel.PackageItem SelectedPackage
            {
                get { return selectedPackage; }
                set
                {
                    if (selectedPackage == value)
                        return;

                    selectedPackage = value;
                    __n4e27afe3371791e03091befd(nameof(SelectedPackage));
                }
            }

            public List<PdfConversionUploadFilesView.UploadViewModel.PackageItem> SelectablePackages
            {
                get { return selectablePackages; }
                set
                {
                    if (selectablePackages == value)
                        return;

                    selectablePackages = value;
                    __n4e27afe3371791e03091befd(nameof(SelectablePackages));
                }
            }

            /// <summary>
            /// Unlike the guarded setters, this one and ComboBoxItems2 notify on every assignment,
            /// even when the same list is assigned again.
            /// </summary>
            public List<string> ComboBoxItems
            {
                get { return comboBoxItems; }
                set
                {
                    comboBoxItems = value;
                    __n4e27afe3371791e03091befd(nameof(ComboBoxItems));
                }
            }

            public List<string> ComboBoxItems2
            {
                get { return comboBoxItems2; }
                set
                {
                    comboBoxItems2 = value;
                    __n4e27afe3371791e03091befd(nameof(ComboBoxItems2));
                }
            }

            /// <summary>
            /// Lock-free subscription: the compare-exchange retries until no other thread has
            /// changed nextEnabledChanged between the read and the swap.
            /// </summary>
            public void AddNextEnabledChanged(System.EventHandler handler)
            {
                EventHandler current;
                EventHandler combined;
                do

                {
                    current = nextEnabledChanged;
                    combined = (EventHandler)Delegate.Combine(current, handler);
                }
                while (System.Threading.Interlocked.CompareExchange(ref nextEnabledChanged, combined, current) != current);
            }

            /// <summary>
            /// Mirror of the add. Removing a handler that was never added leaves the delegate
            /// unchanged, because Delegate.Remove returns the source when it finds no match.
            /// </summary>
            public void RemoveNextEnabledChanged(System.EventHandler handler)
            {
                EventHandler current;
                EventHandler remaining;
                do

                {
                    current = nextEnabledChanged;
                    remaining = (EventHandler)Delegate.Remove(current, handler);
                }
                while (System.Threading.Interlocked.CompareExchange(ref nextEnabledChanged, remaining, current) != current);
            }

            /// <summary>
            /// The same compare-exchange pattern, applied to notificationHandler.
            /// </summary>
            public void AddNotification(System.EventHandler handler)
            {
                EventHandler current;
                EventHandler combined;
                do

                {
                    current = notificationHandler;
                    combined = (EventHandler)Delegate.Combine(current, handler);
                }
                while (System.Threading.Interlocked.CompareExchange(ref notificationHandler, combined, current) != current);
            }

            public void RemoveNotification(System.EventHandler handler)
            {
                EventHandler current;
                EventHandler remaining;
                do

                {
                    current = notificationHandler;
                    remaining = (EventHandler)Delegate.Remove(current, handler);
                }
                while (System.Threading.Interlocked.CompareExchange(ref notificationHandler, remaining, current) != current);
            }

            /// <summary>
            /// Thread-pool entry point; state must be the Dispatcher that the view passes in. It
            /// disables Next, creates a new client, builds the key list and asks the client for
            /// files, folders, columns and packages. Rows are built in a local list and are
            /// assigned to List only inside the final lambda handed to __n6ec25ae134af501d2db1c6ac.
            /// Next is enabled again only if the try block completed.
            /// </summary>
            internal override void __nee1c956a0b1dda5ba8426868(object state)
            {
                __n6ec25ae134af501d2db1c6ac((System.Windows.Threading.Dispatcher)state, () => { List = null; });

                NextEnabled = false;

                Client = new aro(Options.qzi, Options.qzm.ProjectID, Options.qzj);

                var fileItems = new List<PdfConversionUploadFilesView.UploadViewModel.FileItem>();

                var keyValues = new List<KeyValueStringString>();

                ItemNames.Clear();

                foreach (var p in Options.qzd)
                {
                    ItemNames.Add(p.rbx, p.rbw);

                    // Only qzd entries whose rbu is the enum's default value or Update are sent to
                    // the client. All other entries are skipped here, although they still appear
                    // in ItemNames.
                    if (p.rbu != default(dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.dje_q8XRPFFPZHDHX284QR3DJQEEKL7FF2S5XNGLU2AGK2SJH33DPT3MQ_ejd.dje_qNRRDK8HG4QD7EYEHWJ2K2BPNUHQC9HSXSDENHQ3LT5RVLSGNTGPQ_ejd)
                        && p.rbu != dje_qWZY36TKXX7NT52RN4B8JF9DXA9H7ZF4CY7HU3LZHZFUSXS7KNXC5HK7FKNY34MMUV4WXDS57YV5T6KX3LL69QX7DXUSEMF64XYAE6UQ_ejd.dje_q8XRPFFPZHDHX284QR3DJQEEKL7FF2S5XNGLU2AGK2SJH33DPT3MQ_ejd.dje_qNRRDK8HG4QD7EYEHWJ2K2BPNUHQC9HSXSDENHQ3LT5RVLSGNTGPQ_ejd.Update)
                        continue;

                    // Each key is rbx, and its value comes from ajd.jdk over the entry's Name, rby
                    // and Options.rak.
                    keyValues.Add(new KeyValueStringString()
                    {
                        Key = p.rbx,
                        Value = ajd.jdk(p.Name, p.rby, Options.rak),
                    }
                    );
                }

                // The title lookup for non-model rows. ToDictionary throws on a duplicate key.
                var fileDictionary = keyValues.ToDictionary(p => p.Key, p => p.Value);

                bool succeeded = true;

                try
                {
                    // An Options.rab of 0 is sent as null; any other value is sent as it is.
                    var ok = Client.oqi(keyValues, Options.qyw, TeklaFileName, Options.rab != 0 ? Options.rab : (int?)null, Options.raa);

                    Folders = ok.Folders;
                    Columns = ok.Columns;

                    foreach (var item in ok.Files)
                    {
                        // A null status list becomes empty so the lookups below still work. The
                        // preselected status is the entry matching SelectedStatusID, else the
                        // first entry, else null. Two entries with that key make SingleOrDefault
                        // throw, which lands in the catch.
                        item.SelectableStatusKeyValues = item.SelectableStatusKeyValues ?? new List<KeyValueRPC_IDString>();

                        var selectedStatus = item.SelectableStatusKeyValues.SingleOrDefault(kvp => kvp.Key == item.SelectedStatusID) ?? item.SelectableStatusKeyValues.FirstOrDefault();

                        var statuses = new ju<PdfConversionUploadFilesView.UploadViewModel.StatusItem>(item.SelectableStatusKeyValues.Select(s => new PdfConversionUploadFilesView.UploadViewModel.StatusItem() { Key = s.Key, Value = s.Value }).ToList());

                        // The two branches differ only in Title. Model rows use TeklaFileName.
                        // Other rows look up their ExternalID in fileDictionary, which throws
                        // KeyNotFoundException for an ExternalID that was not among the sent keys.
                        // Each property is wrapped with Drawing set to !ModelFile.
                        if (item.ModelFile)
                        {
                            fileItems.Add(new PdfConversionUploadFilesView.UploadViewModel.FileItem()
                            {
                                Title = TeklaFileName,
                                FileName = item.Name,
                                BoxFileName = item.ExistingBoxName,
                                gwo = item.ExternalID,
                                Path = item.Path,
                                Version = item.Version,
                                FolderID = item.FolderID,
                                MasterID = item.MasterID,
                                AreaFileID = item.AreaFileID,
                                ModelFile = item.ModelFile,
                                Properties = new ju<PdfConversionUploadFilesView.UploadViewModel.PropertyItem>(item.Properties.Select(p => PdfConversionUploadFilesView.UploadViewModel.PropertyItem.Create(p, !item.ModelFile)).ToList()),
                                AssetType = item.AssetTypeName,
                                StatusCodeRequired = item.StatusCodeRequired,
                                SelectableStatuses = statuses,
                                SelectedStatus = selectedStatus?.Key
                            }
                            );
                        }

                        else
                        {
                            fileItems.Add(new PdfConversionUploadFilesView.UploadViewModel.FileItem()
                            {
                                Title = fileDictionary[item.ExternalID],
                                FileName = item.Name,
                                BoxFileName = item.ExistingBoxName,
                                gwo = item.ExternalID,
                                Path = item.Path,
                                Version = item.Version,
                                FolderID = item.FolderID,
                                MasterID = item.MasterID,
                                AreaFileID = item.AreaFileID,
                                ModelFile = item.ModelFile,
                                Properties = new ju<PdfConversionUploadFilesView.UploadViewModel.PropertyItem>(item.Properties.Select(p => PdfConversionUploadFilesView.UploadViewModel.PropertyItem.Create(p, !item.ModelFile)).ToList()),
                                AssetType = item.AssetTypeName,
                                StatusCodeRequired = item.StatusCodeRequired,
                                SelectableStatuses = statuses,
                                SelectedStatus = selectedStatus?.Key
                            }
                            );
                        }
                    }

                    // The package choice is cleared on every load. SelectablePackages is null when
                    // the response carries no package list.
                    SelectedPackage = null;

                    SelectablePackages = ok.PackageUploadItems?.Select(p => new PdfConversionUploadFilesView.UploadViewModel.PackageItem()
                    {
                        PackageId = p.PackageID,
                        Name = p.PackageName
                    }
                    ).ToList();

                    PackagesRequired = ok.PackageRequired;

                    ShowUploadLogTextBox = Options.qzm.ShowUploadLogTextBox;
                    ShowPackages = Options.qzm.ShowPackages;

                    // First() throws InvalidOperationException when the response has no files.
                    // That lands in the catch and leaves Next disabled.
                    FileProperties = ok.Files.First().Properties;

                    // HasVersions is true when at least one file has a non-blank Version.
                    HasVersions = ok.Files.Any(p => !string.IsNullOrWhiteSpace(p.Version));
                    StatusColumnVisible = ok.ShowStatusColumn;
                }
                catch (Exception ex)
                {
                    // A failure shows a message and marks the load as failed. Any rows built
                    // before the failure are still handed to the list update below.
                    if (ex is aro.arp)
                        System.Windows.MessageBox.Show(ex.Message);

                    if (ex is aro.arq)
                        System.Windows.MessageBox.Show(Calbedex.Plugins.Tekla.Strings.ErrorKeyCreationFailDictionaryKeyEmpty);
                    else
                        System.Windows.MessageBox.Show(ex.Message);

                    succeeded = false;
                }

                // Clears the current collection, then assigns a new one only when at least one row
                // was built.
                __n6ec25ae134af501d2db1c6ac((System.Windows.Threading.Dispatcher)state, () => { List?.Clear(); if (fileItems.Any()) { List = new ju<PdfConversionUploadFilesView.UploadViewModel.FileItem>(fileItems); } });

                // Set after the list update is handed off; false keeps Next disabled.
                NextEnabled = succeeded;
            }

            /// <summary>
            /// Runs on the context captured by asyncOperation. It sends a null sender and null
            /// args, which the view's relay passes on unchanged to nextClicked.
            /// </summary>
            private void RaiseNextEnabledChanged(object state)
            {
                EventHandler handler = nextEnabledChanged;
                handler?.Invoke(null, null);
            }
            /// <summary>
            /// A package shown in the picker; at commit, its PackageId is copied into Options.qzr.
            /// </summary>
            public sealed class PackageItem : aak
            {
                public long? PackageId;
                private string name;

                public override string Name
                {
                    get { return name; }
                    set { name = value; }
                }
            }

            /// <summary>
            /// One selectable status; Key is the value that FileItem.SelectedStatus holds.
            /// </summary>
            public sealed class StatusItem : tj
            {
                private bjg key;

                public bjg Key
                {
                    get { return key; }
                    set { key = value; }
                }

                private string value;

                public string Value
                {
                    get { return this.value; }
                    set { this.value = value; }
                }
            }

            /// <summary>
            /// One grid row. The editable display fields notify on change. MasterID, AreaFileID,
            /// FolderID, ModelFile and StatusCodeRequired are plain fields, so a folder change
            /// announces Path but not FolderID.
            /// </summary>
            public sealed class FileItem : aak
            {

                private string name;

                public override string Name
                {
                    get { return name; }
                    set
                    {
                        if (name == value)
                            return;

                        name = value;
                        __n4e27afe3371791e03091befd(nameof(Name));
                    }
                }

                private string fileName;

                public string FileName
                {
                    get { return fileName; }
                    set
                    {
                        if (fileName == value)
                            return;

                        fileName = value;
                        __n4e27afe3371791e03091befd(nameof(FileName));
                    }
                }


                private string teklaName;

                public string TeklaName
                {
                    get { return teklaName; }
                    set { teklaName = value; }
                }


                private string boxFileName;

                public string BoxFileName
                {
                    get { return boxFileName; }
                    set { boxFileName = value; }
                }


                private string title;

                public string Title
                {
                    get { return title; }
                    set
                    {
                        if (title == value)
                            return;

                        title = value;
                        __n4e27afe3371791e03091befd(nameof(Title));
                    }
                }

                private string version;

                public string Version
                {
                    get { return version; }
                    set
                    {
                        if (version == value)
                            return;

                        version = value;
                        __n4e27afe3371791e03091befd(nameof(Version));
                    }
                }

                private string path;

                public string Path
                {
                    get { return path; }
                    set
                    {
                        if (path == value)
                            return;

                        path = value;
                        __n4e27afe3371791e03091befd(nameof(Path));
                    }
                }
                private string assetType;

                public string AssetType
                {
                    get { return assetType; }
                    set
                    {
                        if (assetType == value)
                            return;

                        assetType = value;
                        __n4e27afe3371791e03091befd(nameof(AssetType));
                    }
                }



                private System.Nullable<bjg> selectedStatus;

                public System.Nullable<bjg> SelectedStatus
                {
                    get { return selectedStatus; }
                    set
                    {
                        if (selectedStatus == value)
                            return;

                        selectedStatus = value;
                        __n4e27afe3371791e03091befd(nameof(SelectedStatus));
                    }
                }

                public System.Nullable<bjg> MasterID;
                public System.Nullable<bjg> AreaFileID;
                public System.Nullable<bjg> FolderID;

                /// <summary>
                /// A row with no MasterID counts as new, and only such rows accept a folder change.
                /// </summary>
                public bool NewToBox
                {
                    get { return !MasterID.HasValue; }
                }

                private bool isModelFile;

                public bool IsModelFile
                {
                    get { return isModelFile; }
                    set { isModelFile = value; }
                }

                /// <summary>
                /// ModelFile, not IsModelFile, drives the extension checks, the title choice and
                /// the property Drawing flag.
                /// </summary>
                public bool ModelFile;
                public bool StatusCodeRequired;
                private bool showStatusColumn;

                public bool ShowStatusColumn
                {
                    get { return showStatusColumn; }
                    set
                    {
                        if (showStatusColumn == value)
                            return;

                        showStatusColumn = value;
                        __n4e27afe3371791e03091befd(nameof(ShowStatusColumn));
                    }
                }

                private bool isReadOnly;

                public bool IsReadOnly
                {
                    get { return isReadOnly; }
                    set
                    {
                        if (isReadOnly == value)
                            return;

                        isReadOnly = value;
                        __n4e27afe3371791e03091befd(nameof(IsReadOnly));
                    }
                }


                /// <summary>
                /// Builds a new PririLorFile on each read from the row's current values. Because
                /// each property goes through ToBoxProperty, a property of an unsupported type
                /// makes this getter throw NotSupportedException.
                /// </summary>
                public PririLorFile File
                {
                    get
                    {
                        var file = new PririLorFile()
                        {
                            ExternalID = gwo,
                            Name = FileName,
                            MasterID = MasterID,
                            AreaFileID = AreaFileID,
                            FolderID = FolderID,
                            ModelFile = ModelFile
                        };

                        file.Properties = Properties.Select(p => p.ToBoxProperty()).ToList();
                        file.SelectedStatusID = SelectedStatus;
                        file.StatusCodeRequired = StatusCodeRequired;
                        file.Path = Path;

                        return file;
                    }
                }


                private ju<PdfConversionUploadFilesView.UploadViewModel.PropertyItem> properties;

                public ju<PdfConversionUploadFilesView.UploadViewModel.PropertyItem> Properties
                {
                    get { return properties; }
                    set
                    {
                        if (properties == value)
                            return;

                        properties = value;
                        __n4e27afe3371791e03091befd(nameof(Properties));
                    }
                }

                private ju<PdfConversionUploadFilesView.UploadViewModel.StatusItem> selectableStatuses;

                public ju<PdfConversionUploadFilesView.UploadViewModel.StatusItem> SelectableStatuses
                {
                    get { return selectableStatuses; }
                    set
                    {
                        if (selectableStatuses == value)
                            return;

                        selectableStatuses = value;
                        __n4e27afe3371791e03091befd(nameof(SelectableStatuses));
                    }
                }
            }
            /// <summary>
            /// An editable wrapper around one PririLorProperty, keeping the server-side values
            /// alongside the edited ones.
            /// </summary>
            public sealed class PropertyItem : tj
            {
                private string displayValue;

                public string DisplayValue
                {
                    get { return displayValue; }
                    set
                    {
                        if (displayValue == value)
                            return;

                        displayValue = value;
                        __n4e27afe3371791e03091befd(nameof(DisplayValue));
                    }
                }

                private string boxDisplayValue;

                public string BoxDisplayValue
                {
                    get { return boxDisplayValue; }
                    set
                    {
                        if (boxDisplayValue == value)
                            return;

                        boxDisplayValue = value;
                        __n4e27afe3371791e03091befd(nameof(BoxDisplayValue));
                    }
                }

                private System.Nullable<System.DateTime> date;

                public System.Nullable<System.DateTime> Date
                {
                    get { return date; }
                    set
                    {
                        if (date == value)
                            return;

                        date = value;
                        __n4e27afe3371791e03091befd(nameof(Date));
                    }
                }

                private System.Nullable<System.DateTime> boxDate;

                public System.Nullable<System.DateTime> BoxDate
                {
                    get { return boxDate; }
                    set
                    {
                        if (boxDate == value)
                            return;

                        boxDate = value;
                        __n4e27afe3371791e03091befd(nameof(BoxDate));
                    }
                }
                private bool drawing;

                public bool Drawing
                {
                    get { return drawing; }
                    set
                    {
                        if (drawing == value)
                            return;

                        drawing = value;
                        __n4e27afe3371791e03091befd(nameof(Drawing));
                    }
                }
                private bool isReadOnly;

                public bool IsReadOnly
                {
                    get { return isReadOnly; }
                    set
                    {
                        if (isReadOnly == value)
                            return;

                        isReadOnly = value;
                        __n4e27afe3371791e03091befd(nameof(IsReadOnly));
                    }
                }


                private List<string> dropdownValues;

                public List<string> DropdownValues
                {
                    get { return dropdownValues; }
                    set
                    {
                        if (dropdownValues == value)
                            return;

                        dropdownValues = value;
                        __n4e27afe3371791e03091befd(nameof(DropdownValues));
                    }
                }

                public PririLorProperty Property;


                /// <summary>
                /// Text, Note and Enum types send DisplayValue. Date and DateTime send the Ticks of
                /// Date as decimal text, or null when no date is set. Example: a Date with Ticks
                /// 638000000000000000 sends "638000000000000000". Any other type throws
                /// NotSupportedException.
                /// </summary>
                public PririLorProperty ToBoxProperty()
                {
                    string retVal = null;

                    switch (Property.PropertyType)
                    {
                        case PropertyTypeEnum.Text:
                        case PropertyTypeEnum.Note:
                            retVal = DisplayValue;
                            break;
                        case PropertyTypeEnum.Date:
                        case PropertyTypeEnum.DateTime:
                            var date = Date;
                            retVal = date?.Ticks.ToString();
                            break;
                        case PropertyTypeEnum.Enum:
                            retVal = DisplayValue;
                            break;
                        default:
                            throw new NotSupportedException();
                    }

                    // Only PropertyDefinitionMasterID and the converted value go back; all other
                    // fields of Property are left out.
                    return new PririLorProperty() { PropertyDefinitionMasterID = Property.PropertyDefinitionMasterID, DummyString = retVal };
                }

                /// <summary>
                /// DisplayValue and BoxDisplayValue, and likewise Date and BoxDate, are seeded from
                /// the same source, so each pair starts equal and differs only after the user edits
                /// it.
                /// </summary>
                public static PdfConversionUploadFilesView.UploadViewModel.PropertyItem Create(PririLorProperty p, bool drawing)
                {

                    return new PdfConversionUploadFilesView.UploadViewModel.PropertyItem()
                    {
                        DisplayValue = p.DummyString,
                        Date = p.DummyDateTime,
                        DropdownValues = p.DropdownValues,
                        Property = p,
                        Drawing = drawing,
                        BoxDisplayValue = p.DummyString,
                        BoxDate = p.DummyDateTime
                    };
                }
            }
        }

        /// <summary>
        /// True for a model file whose name ends with none of the allowed model extensions; drawing
        /// files always pass this test. With an empty allowed list, every model file fails.
        /// </summary>
        private bool HasInvalidModelExtension(PririLorFile bf)
        {
            return bf.ModelFile && !GetViewModel().Options.qzm.AllowedModelExtension.Any(bf.Name.EndsWith);
        }

        /// <summary>
        /// True when the whole name equals one of the allowed drawing or model extensions, which
        /// would leave the file with no base name.
        /// </summary>
        private bool IsExtensionOnly(PririLorFile bf)
        {
            if (GetViewModel().Options.qzm.AllowedDrawingExtension.Contains(bf.Name))
                return true;

            return GetViewModel().Options.qzm.AllowedModelExtension.Contains(bf.Name);
        }
    }
}
