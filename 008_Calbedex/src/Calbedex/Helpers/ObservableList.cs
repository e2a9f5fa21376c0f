using System.Collections.Generic;
using System.Collections.ObjectModel;

/// <summary>
/// The list that the wizard pages bind their rows to (levels, drawings, views, folders, ...):
/// an ObservableCollection that is filled from a list or sequence at once.
/// Declared in the global namespace: its users live in many namespaces (ChangeSummary, ExportWizard, PririLorExport, Wizard, ...).
/// </summary>
public class ObservableList<T> : ObservableCollection<T>
{
	public ObservableList()
	{
	}

	public ObservableList(List<T> items) : base(items ?? new List<T>())
	{
	}

	public ObservableList(IEnumerable<T> items) : base(items ?? new List<T>())
	{
	}
}
