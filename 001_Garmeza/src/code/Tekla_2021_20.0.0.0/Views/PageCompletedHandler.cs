/// <summary> Called when a wizard page has done its step (Garmeza.Views.Export, the 009 level mapping page Tekla2020.Plugin).
/// Declared in the global namespace: its users live in several. </summary>
public delegate void PageCompletedHandler();
