/// <summary> Marks the pages of the older export wizards (PririLorExport, Wizard) and their view models as the ones that
/// tell the wizard of a change (each through its own event). Declared in the global namespace: its users live in several.
/// The pages share no member under one name. </summary>
public interface INotifyChanged
{
}
