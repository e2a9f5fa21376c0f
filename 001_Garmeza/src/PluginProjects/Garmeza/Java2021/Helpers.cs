/*
 * Wraps a PluginWeb_File as a ComponentInfo, copying its sheet number, drawing external id and
 * source model guid when constructed; notes start null and are set afterwards.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;

public sealed class WebFileRecord : ComponentInfo {

        private string sheetNumber;

        private string drawingExternalId;

        private string sourceModelGuid;

        private string notes;

        public WebFileRecord(PluginWeb_File file)
            : base(file) {
            SetSheetNumber(file.SheetNumber);
            DrawingExternalId = file.DrawingExternalId;
            SourceModelGuid = file.SourceModelGuid;
        }

        public string GetSheetNumber() {
            return sheetNumber;
        }

        private void SetSheetNumber(string value) {
            sheetNumber = value;
        }

        /// <summary>
        /// The only copied value with a public setter; the sheet number and source model guid can
        /// change only inside this class.
        /// </summary>
        public string DrawingExternalId {
            get {
                return drawingExternalId;
            }
            set {
                drawingExternalId = value;
            }
        }

        public string SourceModelGuid {
            get {
                return sourceModelGuid;
            }
            private set {
                sourceModelGuid = value;
            }
        }

        public string GetNotes() {
            return notes;
        }

        private void SetNotes(string value) {
            notes = value;
        }

        /// <summary>
        /// The only public way to change the notes, which the constructor leaves null.
        /// </summary>
        public void UpdateNotes(string value) {
            SetNotes(value);
        }
    }
