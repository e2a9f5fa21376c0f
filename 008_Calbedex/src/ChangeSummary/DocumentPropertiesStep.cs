using System.ComponentModel;
using System.Windows.Controls;

namespace ChangeSummary
{
    /// <summary>
    /// The document-properties step of the change-summary wizard (WizardControl places it between level mapping and the
    /// summary). Its page is not in the code base: the step holds the package that the wizard hands it, has nothing to
    /// load or save, and lets the user on.
    /// </summary>
    public sealed class DocumentPropertiesStep : UserControl, IDrawingView
    {
        public DrawingPackage Options { get; set; }

        public bool NextEnabled => true;

        public string Title => "Document properties";

        public void OnExport()
        {
        }

        public bool ShouldSkip() => false;

        public void OnNavigatedBack()
        {
        }

        public void OnCancel()
        {
        }

        public bool IsInDesignMode() => DesignerProperties.GetIsInDesignMode(this);
    }
}
