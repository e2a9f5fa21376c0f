/// <summary>
/// The handler of a page's "done" events (ExportRequested, Completed, ...): raised without arguments.
/// Declared in the global namespace: its users live in App.ExportWizard and a.
/// </summary>
public delegate void RefreshHandler();
