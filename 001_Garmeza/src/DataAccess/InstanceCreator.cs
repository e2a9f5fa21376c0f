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

    public override void __n4e9587eebac302e2f686ba6c<T>(IValueStore b)
    {
    }

    public override void Update<T>(ref T e)
    {
        e = default(T);
    }
}
