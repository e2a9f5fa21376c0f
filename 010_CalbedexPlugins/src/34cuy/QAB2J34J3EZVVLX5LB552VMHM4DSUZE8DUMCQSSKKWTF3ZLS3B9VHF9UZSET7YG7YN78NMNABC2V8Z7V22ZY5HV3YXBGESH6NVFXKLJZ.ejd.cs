/*
 * Builds a WPF summary of an import, sorting what will be added, updated or deleted into three
 * text blocks. The control makes its view model before loading its markup, and callers must set
 * Options before starting the fill. Starting the fill gives the view model the control's three
 * text blocks, then queues the model's fill step on the thread pool with the control's Dispatcher
 * as the argument, and FillSummary writes bold labels and plain lists from the options. The
 * control also passes routed clicks and a parameterless request on to handlers added through its
 * add and remove members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace a
{
    public sealed partial class dje_qAB2J34J3EZVVLX5LB552VMHM4DSUZE8DUMCQSSKKWTF3ZLS3B9VHF9UZSET7YG7YN78NMNABC2V8Z7V22ZY5HV3YXBGESH6NVFXKLJZ_ejd : System.Windows.Controls.UserControl, ake, aoj {
        public dje_qAB2J34J3EZVVLX5LB552VMHM4DSUZE8DUMCQSSKKWTF3ZLS3B9VHF9UZSET7YG7YN78NMNABC2V8Z7V22ZY5HV3YXBGESH6NVFXKLJZ_ejd() {
            // The view model is set before InitializeComponent so that bindings in the markup find
            // a DataContext as soon as they are created.
            SetViewModel(new ChangeSummaryModel());
            InitializeComponent();
        }
        public void __n8537064f2285479c0b108391() {}
        public void __n957d6d51b92fb1b8649b2e98() {}
        public string Title => "Importera till Calbedex";
        public bool __n2c5f490510fd542d6ec70384() => false;
        public bool NextEnabled { get => false; }
        /// <summary>
        /// Reads and writes through the view model, so it throws if the DataContext has been
        /// replaced by anything other than a ChangeSummaryModel.
        /// </summary>
        public dje_q2UF673C2HHG4ZBG2FHPB7PUGHJX9ZBFACWV64MSXTB4TX7QX2YMP9R426UWDEL8CPX2AFT9T3LTBWUMYTHGH8XS44BGETPF3WSEG7EQ_ejd Options { get=> GetViewModel().Options; set=> GetViewModel().Options = value; }
        public ChangeSummaryModel GetViewModel()=> (ChangeSummaryModel)this.DataContext;
        public void SetViewModel(ChangeSummaryModel viewModel) => this.DataContext = viewModel;
        private event System.Windows.RoutedEventHandler routedHandlers;
        /// <summary>
        /// Handlers are combined by hand into a private delegate, and OnForwardRoutedEvent hands
        /// each routed event it receives to all of them in order.
        /// </summary>
        public void AddClick(System.Windows.RoutedEventHandler h) { routedHandlers = (System.Windows.RoutedEventHandler)System.Delegate.Combine(routedHandlers, h); }
        public void RemoveClick(System.Windows.RoutedEventHandler h) { routedHandlers = (System.Windows.RoutedEventHandler)System.Delegate.Remove(routedHandlers, h); }
        private aam actionHandlers;
        private aam requestHandlers;
        public event aam dje_qNY8ZDVVMMN5DDN39ARFMUMPYQZ_ejd { add{requestHandlers+=value;} remove{requestHandlers-=value;}}
        public void AddSyncCompleted(aam h) { actionHandlers = (aam)System.Delegate.Combine(actionHandlers, h); }
        public void RemoveSyncCompleted(aam h) { actionHandlers = (aam)System.Delegate.Remove(actionHandlers, h); }
        /// <summary>
        /// The text blocks must be handed over before the work is queued, because FillSummary
        /// clears and fills them with no null check. Options must already be set, since prz is
        /// called on it here. The Dispatcher is passed as the work item's state object, and the
        /// view model casts it back.
        /// </summary>
        public void __na08f3c5648eb3b6c8460b3b0() { GetViewModel().AddTb = AddTextBlock; GetViewModel().DeleteTb = DeleteTextBlock; GetViewModel().UpdateTb = UpdateTextBlock; Options.prz(true); System.Threading.ThreadPool.QueueUserWorkItem(GetViewModel().__na08f3c5648eb3b6c8460b3b0, Dispatcher); }
        /// <summary>
        /// Copies the delegate into a local first, so a handler removed between the null check and
        /// the call cannot cause a null call.
        /// </summary>
        private void OnForwardRoutedEvent(object sender, System.Windows.RoutedEventArgs e) { System.Windows.RoutedEventHandler handler = routedHandlers; if (handler != null) { handler(sender, e); } }
        private void OnInvokeRequest(object sender, System.Windows.RoutedEventArgs e) { __n976b0478ca2d282b58af5d5e(); }
        /// <summary>
        /// An indeterminate box (IsChecked null) counts as checked. Nothing is done while no
        /// Options object is set.
        /// </summary>
        private void OptionCheckBox_Changed(object sender, System.Windows.RoutedEventArgs e) { if (Options != null) { Options.prz((sender as System.Windows.Controls.CheckBox).IsChecked ?? true); } }
        public event System.EventHandler dje_q9T6QE6T9E77UYZF3VL2EB96TDS_ejd { add{changedHandlers+=value;} remove{changedHandlers-=value;}}
        private event System.EventHandler changedHandlers;
        /// <summary>
        /// Raises the request event to every subscriber. Nothing happens when there are none.
        /// </summary>
        public void __n976b0478ca2d282b58af5d5e() { requestHandlers?.Invoke(); }

        public sealed class ChangeSummaryModel : ayy, aoj {
            /// <summary>
            /// The lifted comparison is false when the text block is null, so a section stays
            /// hidden until its block is set and holds at least one inline.
            /// </summary>
            public bool UpdateVisible => UpdateTb?.Inlines.Count > 0;
            public bool DeleteVisible => DeleteTb?.Inlines.Count > 0;
            public bool AddVisible => AddTb?.Inlines.Count > 0;
            /// <summary>
            /// Setting the same block again sends no notification. A new block notifies both AddTb
            /// and AddVisible because the visibility depends on the block. The other two setters
            /// follow the same pattern.
            /// </summary>
            public System.Windows.Controls.TextBlock AddTb { get => addTextBlock; set { if (addTextBlock == value) return; addTextBlock = value; __nb4ed1c545522fad0fdb3c237("AddTb");  __nb4ed1c545522fad0fdb3c237("AddVisible"); } }
            private System.Windows.Controls.TextBlock addTextBlock;
            public System.Windows.Controls.TextBlock UpdateTb { get => updateTextBlock; set { if (updateTextBlock == value) return; updateTextBlock = value; __nb4ed1c545522fad0fdb3c237("UpdateTb");  __nb4ed1c545522fad0fdb3c237("UpdateVisible"); } }
            private System.Windows.Controls.TextBlock updateTextBlock;
            public System.Windows.Controls.TextBlock DeleteTb { get => deleteTextBlock; set { if (deleteTextBlock == value) return; deleteTextBlock = value; __nb4ed1c545522fad0fdb3c237("DeleteTb");  __nb4ed1c545522fad0fdb3c237("DeleteVisible"); } }
            private System.Windows.Controls.TextBlock deleteTextBlock;
            public dje_q2UF673C2HHG4ZBG2FHPB7PUGHJX9ZBFACWV64MSXTB4TX7QX2YMP9R426UWDEL8CPX2AFT9T3LTBWUMYTHGH8XS44BGETPF3WSEG7EQ_ejd Options { get => options; set { options = value; } }
            private dje_q2UF673C2HHG4ZBG2FHPB7PUGHJX9ZBFACWV64MSXTB4TX7QX2YMP9R426UWDEL8CPX2AFT9T3LTBWUMYTHGH8XS44BGETPF3WSEG7EQ_ejd options;
            /// <summary>
            /// Passes FillSummary and the dispatcher to the base member, then sends the three
            /// visibility names, because changing a block's Inlines raises no notification of its
            /// own.
            /// </summary>
            internal override void __na08f3c5648eb3b6c8460b3b0(object dispatcher) { __n3e7fc8fdadeb7ae2881f9cd7((System.Windows.Threading.Dispatcher)dispatcher, new System.Action(FillSummary)); __nb4ed1c545522fad0fdb3c237("AddVisible"); __nb4ed1c545522fad0fdb3c237("DeleteVisible"); __nb4ed1c545522fad0fdb3c237("UpdateVisible"); }
            /// <summary>
            /// Bold text is a Run wrapped in a Bold inline. The optional LineBreak comes after the
            /// text, so each call can end its own line.
            /// </summary>
            private void AddText(System.Windows.Controls.TextBlock textBlock, string text, bool lineBreak, bool bold) { if (bold) { textBlock.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(text))); } else{ textBlock.Inlines.Add(new System.Windows.Documents.Run(text)); } if (lineBreak) { textBlock.Inlines.Add(new System.Windows.Documents.LineBreak()); } }
            private void FillSummary() {
                AddTb.Inlines.Clear(); UpdateTb.Inlines.Clear(); DeleteTb.Inlines.Clear();
                // Page names are used only when pqp has a box page and pqq has at least one entry.
                // Otherwise the dictionary stays empty and no entry gets a page suffix.
                bool hasPages = Options.pqp != null && Options.pqp.HasBoxPage && Options.pqq.Any();
                System.Collections.Generic.Dictionary<string,string> pages = new System.Collections.Generic.Dictionary<string, string>();
                // Maps each ExternalID to its path and name joined by a backslash. ToDictionary
                // throws if two entries share an ExternalID.
                if (hasPages) pages = Options.pqq.ToDictionary(file => file.ExternalID, file => file.Path + "\\" + file.Name);
                if (Options.ppz) {
                    string existingPdf = cl.cjo(Options);
                    // The key is looked up only when hasPages is true. Without a matching key the
                    // suffix is empty.
                    string pageSuffix = !hasPages || !pages.ContainsKey("") ? "" : $", sida {pages[""]}";
                    if (Options.pqb != null) {
                        var pdfName = amu.kly(Options.ppu, Options.pqb)?.Name;
                        // The PDF goes in the update block when cjo finds an existing one,
                        // otherwise in the add block.
                        AddText(existingPdf != null ? UpdateTb : AddTb, "PDF: ", true, true);
                        AddText(existingPdf != null ? UpdateTb : AddTb, $"{pdfName}{pageSuffix}", true, false);
                    } else if (existingPdf != null) {
                        AddText(DeleteTb, "PDF-ritning", true, true);
                        if (pageSuffix != null) AddText(DeleteTb, pageSuffix, true, false);
                    }
                }
                System.Text.StringBuilder ifcFiles = new System.Text.StringBuilder();
                // Only files whose psj is null are listed, each followed by "; ".
                foreach (var ifcFile in Options.pqj) { if (ifcFile.psj == null) ifcFiles.Append(ifcFile.psk + "; "); }
                // ToString(0, Length - 2) drops the trailing separator: "a.ifc; b.ifc; " becomes
                // "a.ifc; b.ifc". The Length > 0 check means there is always a separator to trim.
                if (ifcFiles.Length > 0) { AddText(AddTb, "Ifc-filer: ", true, true);  AddText(AddTb, ifcFiles.ToString(0, ifcFiles.Length - 2), true, false); }
                string drawingsLabel = "Ritningar: ";
                System.Text.StringBuilder newDrawings = new System.Text.StringBuilder();
                System.Text.StringBuilder updatedDrawings = new System.Text.StringBuilder();
                System.Text.StringBuilder deletedDrawings = new System.Text.StringBuilder();
                foreach (var drawing in Options.pqg) {
                    // With a page match, an entry named A1 on page "p3" becomes "A1, sida p3; ".
                    // Otherwise it becomes "A1; ".
                    var entry = (hasPages && pages.ContainsKey(drawing.pta)) ? drawing.Name + $", sida {pages[drawing.pta]}; " : drawing.Name + "; ";
                    // Each drawing goes into one of three lists by its psx value. Values other
                    // than New, Update and Delete fall through and are not listed.
                    switch (drawing.psx) {
                        case dje_q2UF673C2HHG4ZBG2FHPB7PUGHJX9ZBFACWV64MSXTB4TX7QX2YMP9R426UWDEL8CPX2AFT9T3LTBWUMYTHGH8XS44BGETPF3WSEG7EQ_ejd.dje_q8RJFD253FPGYQADPJV5JZRSLVK3GKH5MEQ9Q6V7ZAZ6ZPMK48YPA_ejd.dje_q3HUAAW47JLH5Y8R4T8QVPBK6FK6Y78GBHUMLBAGXQ4GGPZNYLGLA_ejd.New: newDrawings.Append(entry); break;
                        case dje_q2UF673C2HHG4ZBG2FHPB7PUGHJX9ZBFACWV64MSXTB4TX7QX2YMP9R426UWDEL8CPX2AFT9T3LTBWUMYTHGH8XS44BGETPF3WSEG7EQ_ejd.dje_q8RJFD253FPGYQADPJV5JZRSLVK3GKH5MEQ9Q6V7ZAZ6ZPMK48YPA_ejd.dje_q3HUAAW47JLH5Y8R4T8QVPBK6FK6Y78GBHUMLBAGXQ4GGPZNYLGLA_ejd.Update: updatedDrawings.Append(entry); break;
                        case dje_q2UF673C2HHG4ZBG2FHPB7PUGHJX9ZBFACWV64MSXTB4TX7QX2YMP9R426UWDEL8CPX2AFT9T3LTBWUMYTHGH8XS44BGETPF3WSEG7EQ_ejd.dje_q8RJFD253FPGYQADPJV5JZRSLVK3GKH5MEQ9Q6V7ZAZ6ZPMK48YPA_ejd.dje_q3HUAAW47JLH5Y8R4T8QVPBK6FK6Y78GBHUMLBAGXQ4GGPZNYLGLA_ejd.Delete: deletedDrawings.Append(entry); break;
                    }
                }
                // Each nonempty list gets its own bold "Ritningar: " label in the matching block,
                // and is trimmed of its last "; " the same way as the IFC list.
                if (newDrawings.Length > 0) { AddText(AddTb, drawingsLabel, true, true);  AddText(AddTb, newDrawings.ToString(0, newDrawings.Length - 2), true, false); }
                if (updatedDrawings.Length > 0) { AddText(UpdateTb, drawingsLabel, true, true);  AddText(UpdateTb, updatedDrawings.ToString(0, updatedDrawings.Length - 2), true, false); }
                if (deletedDrawings.Length > 0) { AddText(DeleteTb, drawingsLabel, true, true);  AddText(DeleteTb, deletedDrawings.ToString(0, deletedDrawings.Length - 2), true, false); }
            }
        }
    }
}
