/// <summary>
/// Entity that stores and restores itself through an EntityStoreBase; the constraint requires T to
/// be a class with a parameterless constructor implementing IEntity&lt;T&gt;.
/// </summary>
internal interface IEntity<T> where T : class, IEntity<T>, new() {
    void Store(EntityStoreBase store);

    void Restore(EntityStoreBase store);
}
