/*
 * Holds the state behind the change summary and fills the view's three text blocks with the
 * additions, updates and deletions described by its DrawingPackage. RefreshOnDispatcher receives
 * the control's Dispatcher, passes it together with BuildSummary to __nac5c0dbac22963aaa051163b,
 * and then passes three resource strings to __na7d519ae16e7af069145f3bb. BuildSummary clears the
 * blocks and rebuilds them from the package's inclusion state, its files that have no path and its
 * drawing entries, choosing a block for each item by its state. AddVisible, UpdateVisible and
 * DeleteVisible report whether a block received any inlines.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Calbedex.Plugins.Core.RPC;

namespace ChangeSummary;

public sealed partial class ChangeSummaryView
{
    public sealed class ViewModel : NotifyBase, IViewModel
    {
        /// <summary>
        /// These blocks are assigned by the view's BeginRefresh; BuildSummary writes into them, so
        /// they must be set before it runs.
        /// </summary>
        private TextBlock addTb;

        private TextBlock updateTb;

        private TextBlock deleteTb;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DrawingPackage options;

        public TextBlock AddTb
        {
            get
            {
                return addTb;
            }
            set
            {
                // The two resource strings are passed on only when the reference actually changes;
                // assigning the same block again does nothing.
                if (addTb != value)
                {
                    addTb = value;
                    __na7d519ae16e7af069145f3bb(Resources.GetString(2141020866));
                    __na7d519ae16e7af069145f3bb(Resources.GetString(2141020926));
                }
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
                if (updateTb != value)
                {
                    updateTb = value;
                    __na7d519ae16e7af069145f3bb(Resources.GetString(2141020909));
                    __na7d519ae16e7af069145f3bb(Resources.GetString(2141020830));
                }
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
                if (deleteTb != value)
                {
                    deleteTb = value;
                    __na7d519ae16e7af069145f3bb(Resources.GetString(2141020802));
                    __na7d519ae16e7af069145f3bb(Resources.GetString(2141020851));
                }
            }
        }

        /// <summary>
        /// With a null block the lifted comparison null &gt; 0 is false, so a missing block and an
        /// empty block both read as not visible.
        /// </summary>
        public bool AddVisible => AddTb?.Inlines.Count > 0;

        public bool UpdateVisible => UpdateTb?.Inlines.Count > 0;

        public bool DeleteVisible => DeleteTb?.Inlines.Count > 0;

        public DrawingPackage Options
        {
            get
            {
                return this.options;
            }
            set
            {
                this.options = value;
            }
        }

        internal override void RefreshOnDispatcher(object state)
        {
            // State must be a Dispatcher, or the cast throws InvalidCastException.
            Dispatcher dispatcher = (Dispatcher)state;
            __nac5c0dbac22963aaa051163b(dispatcher, this.BuildSummary);
            // These three strings are the second of each setter's pair (AddTb 2141020926, DeleteTb
            // 2141020851, UpdateTb 2141020830), passed again once BuildSummary has been handed
            // over.
            __na7d519ae16e7af069145f3bb(Resources.GetString(2141020926));
            __na7d519ae16e7af069145f3bb(Resources.GetString(2141020851));
            __na7d519ae16e7af069145f3bb(Resources.GetString(2141020830));
        }

        private void AppendText(TextBlock textBlock, string text, bool lineBreak, bool bold)
        {
            // A bold run is wrapped in Bold; the optional LineBreak is added after the text.
            if (bold)
            {
                textBlock.Inlines.Add(new Bold(new Run(text)));
            }
            else
            {
                textBlock.Inlines.Add(new Run(text));
            }
            if (lineBreak)
            {
                textBlock.Inlines.Add(new LineBreak());
            }
        }

        private void BuildSummary()
        {
            // Clearing first keeps repeated refreshes from stacking old lines onto new ones.
            AddTb.Inlines.Clear();
            UpdateTb.Inlines.Clear();
            DeleteTb.Inlines.Clear();
            // The uploaded-file lookup is used only when upload settings exist, HasBoxPage is true
            // and at least one file was uploaded.
            bool flag = Options.UploadSettings != null && Options.UploadSettings.HasBoxPage && Options.UploadedFiles.Any();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (flag)
            {
                // Keys are ExternalID values; a duplicate ID makes ToDictionary throw
                // ArgumentException and a null ID throws ArgumentNullException. Each value joins
                // Path, a resource separator and Name.
                dictionary = Options.UploadedFiles.ToDictionary((PririLorFile file) => file.ExternalID, (PririLorFile file) => file.Path + Resources.GetString(2140959638) + file.Name);
            }
            if (Options.IsIncluded)
            {
                // Whether this resolves to null decides below whether an exported package counts
                // as an addition or an update.
                string resolvedName = NameResolver.cpj(Options);
                string location;
                // The location comes from the uploaded file whose ExternalID is the empty string,
                // prefixed by a resource string; otherwise it stays empty.
                if (flag && dictionary.ContainsKey(string.Empty))
                {
                    location = Resources.GetString(2141020839) + dictionary[string.Empty];
                }
                else
                {
                    location = string.Empty;
                }
                if (Options.ExportId.HasValue)
                {
                    // A failed lookup yields null through ?. and concatenation treats it as empty,
                    // so the line then shows only the location.
                    string fileName = FileLookup.jrm(Options.Model, Options.ExportId)?.Name;
                    // No resolved name sends the package to AddTb; a resolved name sends it to
                    // UpdateTb.
                    AppendText(resolvedName == null ? AddTb : UpdateTb, Resources.GetString(2141021010), lineBreak: true, bold: true);
                    AppendText(resolvedName == null ? AddTb : UpdateTb, fileName + location, lineBreak: true, bold: false);
                }
                else if (resolvedName != null)
                {
                    // A package with a resolved name but no ExportId is listed under deletions;
                    // with neither, nothing is written for it.
                    AppendText(DeleteTb, Resources.GetString(2141021000), lineBreak: true, bold: true);
                    if (location != null)
                    {
                        AppendText(DeleteTb, location, lineBreak: true, bold: false);
                    }
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            // Files whose FilePath is null are listed under additions, each FileId followed by a
            // resource separator.
            foreach (DrawingPackage.UploadFile item in Options.Files.Where((DrawingPackage.UploadFile file) => file.FilePath == null))
            {
                stringBuilder.Append(item.FileId + Resources.GetString(2140949585));
            }
            if (stringBuilder.Length > 0)
            {
                AppendText(AddTb, Resources.GetString(2141020999), lineBreak: true, bold: true);
                // The final two characters are dropped from the joined text, e.g. a 20-character
                // buffer yields its first 18 characters.
                AppendText(AddTb, stringBuilder.ToString(0, stringBuilder.Length - 2), lineBreak: true, bold: false);
            }
            // One header string is shared by all three entry groups.
            string header = Resources.GetString(2141021041);
            StringBuilder stringBuilder2 = new StringBuilder();
            StringBuilder stringBuilder3 = new StringBuilder();
            StringBuilder stringBuilder4 = new StringBuilder();
            foreach (DrawingPackage.DrawingEntry entry in Options.Entries)
            {
                string line;
                // A mapped entry shows its name, a prefix, the uploaded path and a closing
                // resource string; an unmapped one shows its name and the separator.
                if (flag && dictionary.ContainsKey(entry.Guid))
                {
                    line = entry.Name + Resources.GetString(2141020839) + dictionary[entry.Guid] + Resources.GetString(2141021027);
                }
                else
                {
                    line = entry.Name + Resources.GetString(2140949585);
                }
                // New entries collect in stringBuilder3 for AddTb, Update in stringBuilder2 for
                // UpdateTb and Delete in stringBuilder4 for DeleteTb; any other state is skipped.
                switch (entry.State)
                {
                    case DrawingPackage.DrawingEntry.dje_qEBT7544TS2XYRABYG5NVXADKXCDK6RWRHQZBEAQMEZW7SDTBPWCA_ejd.New:
                        stringBuilder3.Append(line);
                        break;
                    case DrawingPackage.DrawingEntry.dje_qEBT7544TS2XYRABYG5NVXADKXCDK6RWRHQZBEAQMEZW7SDTBPWCA_ejd.Update:
                        stringBuilder2.Append(line);
                        break;
                    case DrawingPackage.DrawingEntry.dje_qEBT7544TS2XYRABYG5NVXADKXCDK6RWRHQZBEAQMEZW7SDTBPWCA_ejd.Delete:
                        stringBuilder4.Append(line);
                        break;
                }
            }
            // AddTb therefore reads package heading, pathless files, then new entries; each group
            // loses its last two characters as the file list does.
            if (stringBuilder3.Length > 0)
            {
                AppendText(AddTb, header, lineBreak: true, bold: true);
                AppendText(AddTb, stringBuilder3.ToString(0, stringBuilder3.Length - 2), lineBreak: true, bold: false);
            }
            if (stringBuilder2.Length > 0)
            {
                AppendText(UpdateTb, header, lineBreak: true, bold: true);
                AppendText(UpdateTb, stringBuilder2.ToString(0, stringBuilder2.Length - 2), lineBreak: true, bold: false);
            }
            if (stringBuilder4.Length > 0)
            {
                AppendText(DeleteTb, header, lineBreak: true, bold: true);
                AppendText(DeleteTb, stringBuilder4.ToString(0, stringBuilder4.Length - 2), lineBreak: true, bold: false);
            }
        }
    }
}
