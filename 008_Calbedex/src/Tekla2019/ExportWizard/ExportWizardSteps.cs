using System.ComponentModel;
using System.Windows.Controls;

namespace App.ExportWizard
{
    /// <summary>
    /// The drawing step of the export wizard (WizardControl places it after the geometry step). Its page is not in the
    /// code base: the step holds the export that the wizard hands it, has nothing to load or save, and lets the user on.
    /// </summary>
    public sealed class DrawingUploadView : UserControl, IExportView
    {
        public DrawingExportModel Options { get; set; }

        public bool NextEnabled => true;

        public string Title => "Drawings";

        public void Leave()
        {
        }

        public bool ShouldSkip() => false;

        public void Load()
        {
        }

        public void Complete()
        {
        }

        public bool IsDisabled() => DesignerProperties.GetIsInDesignMode(this);
    }
}

/// <summary>
/// The agenda step of the App.ExportWizard export wizard (its markup looks for its steps in the global namespace). Its
/// page is not in the code base: the step holds the export that the wizard hands it, has nothing to load or save, and
/// lets the user on.
/// </summary>
public sealed class AgendaStep : UserControl, App.ExportWizard.IExportView
{
    public App.ExportWizard.DrawingExportModel Options { get; set; }

    public bool NextEnabled => true;

    public string Title => "Agenda";

    public void Leave()
    {
    }

    public bool ShouldSkip() => false;

    public void Load()
    {
    }

    public void Complete()
    {
    }

    public bool IsDisabled() => DesignerProperties.GetIsInDesignMode(this);
}

/// <summary>
/// The level-mapping step of the App.ExportWizard export wizard (its markup looks for its steps in the global namespace).
/// Its page is not in the code base: the step holds the export that the wizard hands it, has nothing to load or save,
/// and lets the user on.
/// </summary>
public sealed class LevelMappingStep : UserControl, App.ExportWizard.IExportView
{
    public App.ExportWizard.DrawingExportModel Options { get; set; }

    public bool NextEnabled => true;

    public string Title => "Level mapping";

    public void Leave()
    {
    }

    public bool ShouldSkip() => false;

    public void Load()
    {
    }

    public void Complete()
    {
    }

    public bool IsDisabled() => DesignerProperties.GetIsInDesignMode(this);
}

/// <summary>
/// The document-properties step of the App.ExportWizard export wizard (its markup looks for its steps in the global
/// namespace). Its page is not in the code base: the step holds the export that the wizard hands it, has nothing to
/// load or save, and lets the user on.
/// </summary>
public sealed class DocumentPropertiesStep : UserControl, App.ExportWizard.IExportView
{
    public App.ExportWizard.DrawingExportModel Options { get; set; }

    public bool NextEnabled => true;

    public string Title => "Document properties";

    public void Leave()
    {
    }

    public bool ShouldSkip() => false;

    public void Load()
    {
    }

    public void Complete()
    {
    }

    public bool IsDisabled() => DesignerProperties.GetIsInDesignMode(this);
}
