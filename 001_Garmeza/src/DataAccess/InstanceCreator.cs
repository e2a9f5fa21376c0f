/*
 * Creates entities with their parameterless constructor and gives each this store; Update resets
 * the caller's reference to default.
 */
using System;

sealed class InstanceCreator : EntityStoreBase
{
    public override T Load<T>()
    {
        var e = Activator.CreateInstance<T>();
        var f = (IEntity<T>)e;
        f.Store(this);
        return e;
    }

    public override void CustomValueChanged<T>(IValueStore b)
    {
    }

    public override void Update<T>(ref T e)
    {
        e = default(T);
    }
}
