using System.Windows.Controls;

namespace App.Wizard
{
    /// <summary>
    /// The drawing page of the export wizard (WizardControl's fourth page, shown while DrawingSelectionVisible); its view
    /// was part of the wizard's lost XAML.
    /// </summary>
    public sealed class DrawingPage : UserControl, IExportStep
    {
        public DrawingExport Options { get; set; }

        public string Title => "Drawings";

        public bool NextEnabled => true;

        public bool IsSkipped() => false;

        public void OnActivated()
        {
        }

        public void OnDeactivated()
        {
        }

        public void Proceed()
        {
        }

        public void BeginLoad()
        {
        }
    }
}
