/*
 * Keeps one value store per type, and registering a type again replaces its store. Load rents an
 * instance and calls its Store with this container. Update calls Restore, hands the instance back
 * to that type's store when one is registered, and clears the caller's variable.
 */
using System;
using System.Collections.Generic;

// 依存型の登録・取得
internal sealed class ServiceContainer : EntityStoreBase
{
    // 役割別
    private IDictionary<Type, IValueStore> stores;



    // 依存型の登録
    public override void CustomValueChanged<T>(IValueStore store)
    {
        if (stores == null) { stores = new Dictionary<Type, IValueStore>(); }
        stores[typeof(T)] = store;
    }


    // 依存型の取得
    public override T Load<T>()
    {
        T dependency = default(T);

        IValueStore store;
        if (stores.TryGetValue(typeof(T), out store))
        {
            dependency = store.Rent() as T;
        }

        // A rented value that is not a T becomes null through as, so it also ends in
        // InvalidOperationException.
        if (dependency == null)
        {
            throw new InvalidOperationException(ResourceStrings.LookupString(-337272656));
        }

        dependency.Store(this);

        return dependency;
    }



    // 依存型の解放
    public override void Update<T>(ref T dependency)
    {
        if (dependency == null)
        {
            return;
        }

        dependency.Restore(this);

        IValueStore store;
        if (stores.TryGetValue(typeof(T), out store))
        {
            store.Return(dependency);
        }

        dependency = default(T);
    }
}
