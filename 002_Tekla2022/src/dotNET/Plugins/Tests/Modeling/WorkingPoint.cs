/*
 * Holds one selected base point item, tells subscribers when it changes, and derives a rotation
 * angle and offset from it. Initialize stores the item and, when the document carries a base point
 * guid, looks for the client's base point with that guid, logging when none matches. SetItem
 * replaces the item only when it differs, logs the change, then raises the change event with the
 * new item's Guid. HasItem and GetAngle both go through ResolveItem.
 */
using System;
using System.Threading;

public sealed class ItemSelection
{
    private BasePointInfo primaryItem;
    private BasePointInfo matchedItem;
    private bool hasGuidFilter;
    private EventHandler<TextEventArgs> itemChanged;

    public void AddItemChanged(EventHandler<TextEventArgs> handler)
    {
        // A lock-free add: combine the handler with a snapshot, and publish it only if the field
        // still holds that snapshot, otherwise retry with the value another thread stored.
        EventHandler<TextEventArgs> current = this.itemChanged;
        EventHandler<TextEventArgs> expected;
        do
        {
            expected = current;
            EventHandler<TextEventArgs> updated = (EventHandler<TextEventArgs>)Delegate.Combine(expected, handler);
            current = Interlocked.CompareExchange(ref this.itemChanged, updated, expected);
        }
        while (current != expected);
    }

    public void RemoveItemChanged(EventHandler<TextEventArgs> handler)
    {
        // The same compare-and-swap loop as AddItemChanged, removing the handler instead of adding
        // it.
        EventHandler<TextEventArgs> current = this.itemChanged;
        EventHandler<TextEventArgs> expected;
        do
        {
            expected = current;
            EventHandler<TextEventArgs> updated = (EventHandler<TextEventArgs>)Delegate.Remove(expected, handler);
            current = Interlocked.CompareExchange(ref this.itemChanged, updated, expected);
        }
        while (current != expected);
    }

    public IBoundedValue GetPrimaryItem()
    {
        return this.primaryItem;
    }

    public IBoundedValue GetMatchedItem()
    {
        return this.matchedItem;
    }

    public bool GetHasGuidFilter()
    {
        return this.hasGuidFilter;
    }

    public bool HasItem()
    {
        double angle;
        Vector32 offset;
        return this.ResolveItem(out angle, out offset) != null;
    }

    /// <summary>
    /// With no item this returns 1.5707963267948966, because ResolveItem adds that quarter turn
    /// whether or not an item exists.
    /// </summary>
    public double GetAngle()
    {
        double angle;
        Vector32 offset;
        this.ResolveItem(out angle, out offset);
        return angle;
    }

    public string GetItemName()
    {
        string result;
        if (this.primaryItem != null)
        {
            result = this.primaryItem.Name;
        }
        else
        {
            result = StringPool.GetString(744374535);
        }
        return result;
    }

    public void SetItem(BasePointInfo item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringPool.GetString(744374586));
        }
        // An equal item returns early, so it produces no log entry and no event.
        if (object.Equals(this.primaryItem, item))
        {
            return;
        }
        BasePointInfo previous = this.primaryItem;
        this.primaryItem = item;
        Logger.LogWarning(string.Format(StringPool.GetString(744374577), this.primaryItem, previous), null);
        if (this.itemChanged != null)
        {
            // Raised after the field is assigned, so a handler calling GetPrimaryItem sees the new
            // item.
            this.itemChanged(this, new TextEventArgs(this.primaryItem.Guid));
        }
    }

    /// <summary>
    /// Offset is the minimum minus the maximum rotated by the step angle, then rotated a further
    /// quarter turn; with a step of 0 it is the quarter-turn rotation of minimum minus maximum. A
    /// null return means no item, with a zero offset.
    /// </summary>
    internal IBoundedValue ResolveItem(out double angle, out Vector32 offset)
    {
        angle = 0.0;
        offset = Vector32.Zero();
        if (this.primaryItem != null)
        {
            angle = this.primaryItem.GetStep();
            offset = this.primaryItem.GetMinimum();
            offset -= Angles.CreateRotation(angle).Apply(this.primaryItem.GetMaximum());
            offset = Angles.CreateRotation(1.5707963267948966).Apply(offset);
        }
        angle += 1.5707963267948966;
        return this.primaryItem;
    }

    /// <summary>
    /// Raises no change event. If the document is null, or its guid is empty, matchedItem keeps its
    /// previous value.
    /// </summary>
    internal void Initialize(BasePointInfo item, DataClient client, DocumentBase document)
    {
        this.primaryItem = item;
        if (document != null)
        {
            string id = document.GetBasePointGuid();
            this.hasGuidFilter = !string.IsNullOrEmpty(id);
            // hasGuidFilter is set even when client is null; in that case no lookup runs.
            if (this.hasGuidFilter && client != null)
            {
                this.matchedItem = client.GetBasePoints().Find((BasePointInfo n) => n.Guid == id);
                if (this.matchedItem == null)
                {
                    Logger.LogFatal(StringPool.GetString(744374597) + id + StringPool.GetString(744374685), null);
                }
            }
        }
    }
}
