using System.Windows.Controls;

namespace App.Wizard
{
    /// <summary>
    /// The base point page of the export wizard (WizardControl's second page, shown while AgendaVisible). Its view was
    /// part of the wizard's XAML (controls/conversionview.xaml), which the code base does not hold: the page shares the
    /// wizard's options, is never skipped and lets the user go on.
    /// </summary>
    public sealed class AgendaPage : UserControl, IExportStep
    {
        public DrawingExport Options { get; set; }

        public string Title => "Base point";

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

        /// <summary>A base point of the model as the base point lists show it (by its name).</summary>
        public sealed class BasePointItem : NamedItemBase
        {
            public BasePointItem(Tekla.Structures.Model.BasePoint basePoint)
            {
                BasePoint = basePoint;
            }

            public Tekla.Structures.Model.BasePoint BasePoint { get; }
        }
    }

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
