using System.Windows.Controls;

namespace App.Wizard
{
    /// <summary>
    /// The geometry page of the export wizard (WizardControl's third page, shown while GeometrySelectionVisible); its
    /// view was part of the wizard's lost XAML. The wizard window releases it when the export starts or the window
    /// closes; the page holds nothing to release.
    /// </summary>
    public sealed class dje_qKN8QW7WCYZDT3YCBPNSCW37TN8Y43EEMDPY2Z8KDLZ3LU8QUEN6RR47G8EA3UC7XP3UG7DLL95G8LBW9VCGZSSSU2NTC2GMPY3CVKLA_ejd : UserControl, IExportStep
    {
        public DrawingExport Options { get; set; }

        public string Title => "Geometry";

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

        public void Release()
        {
        }
    }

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
