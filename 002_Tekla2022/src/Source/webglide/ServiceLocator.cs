/*
 * Maps each requested type to an object holder, hands out instances from it and takes them back.
 * LoadEntities registers the holder for T, replacing any earlier one. CreateEntity pulls a T from
 * that holder and calls AfterCreation with this locator. RefreshEntity calls BeforeRelease,
 * returns the instance to its holder and sets the caller's reference to null.
 */
#region Using directives
using System;
using System.Collections.Generic;
#endregion

internal sealed class ServiceLocator : EntityServiceBase
{
    private IDictionary<Type, IObjectHolder> _components;

    public override void LoadEntities<T>(IObjectHolder implementation)
    {
        if (this._components == null)
        {
            this._components = new Dictionary<Type, IObjectHolder>();
        }

        this._components[typeof(T)] = implementation;
    }

    public override T CreateEntity<T>()
    {
        T result = null;
        if (this._components.TryGetValue(typeof(T), out IObjectHolder component) == true)
        {
            result = component.GetObject() as T;
        }

        if (result == null)
        {
            // This fails both when T was never registered and when the holder's object is null or
            // not a T.
            throw new InvalidOperationException("Was unable to resolve component.");
        }

        result.AfterCreation(this);
        return result;
    }

    public override void RefreshEntity<T>(ref T instance)
    {
        if (instance == null)
        {
            return;
        }

        instance.BeforeRelease(this);

        if (this._components.TryGetValue(typeof(T), out IObjectHolder component) == true)
        {
            component.SetObject(instance);
        }

        instance = null;
    }
}
