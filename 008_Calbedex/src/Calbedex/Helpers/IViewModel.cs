/// <summary>
/// Marks the wizard pages and the view models behind them (the page classes and their view models both carry it;
/// it asks for no members). Declared in the global namespace: its users live in ChangeSummary, App.ExportWizard, BuildPreview and PririLorExport.
/// </summary>
public interface IViewModel
{
}
