using System.ComponentModel;
using System.Windows.Controls;

/// <summary>
/// The document-properties step of the export wizards (ChangeSummary.WizardControl and the App.ExportWizard wizard place
/// it between level mapping and the summary). Its page is not in the code base: the step holds the package that the
/// wizard hands it, has nothing to load or save, and lets the user on.
/// Declared in the global namespace, where the App.ExportWizard wizard's markup looks for its steps.
/// </summary>
public sealed class DocumentPropertiesStep : UserControl, ChangeSummary.IDrawingView
{
    public ChangeSummary.DrawingPackage Options { get; set; }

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
