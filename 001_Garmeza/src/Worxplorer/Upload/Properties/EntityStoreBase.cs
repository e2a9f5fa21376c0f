/// <summary>
/// Abstract entity store: loads, updates by ref and signals custom value changes for IEntity types
/// that can be constructed with new().
/// </summary>
internal abstract class EntityStoreBase {
    public abstract void CustomValueChanged<T>(IValueStore store) where T : class, IEntity<T>, new();

    public abstract T Load<T>() where T : class, IEntity<T>, new();

    public abstract void Update<T>(ref T value) where T : class, IEntity<T>, new();
}
