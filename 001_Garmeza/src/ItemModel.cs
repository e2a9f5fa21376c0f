/*
 * Plain mutable holder for a primary id, a name, an optional secondary id, an enabled flag and two
 * id lists, each set without validation.
 */
using System.Collections.Generic;

public sealed class ItemModel
{
    LongId primary;

    public LongId GetPrimary() => primary;

    public void SetPrimary(LongId value) => primary = value;

    string name;

    public string Name { get => name; set => name = value; }

    LongId? secondary;

    public LongId? GetSecondary() => secondary;

    public void SetSecondary(LongId? value) => secondary = value;

    bool enabled;

    public bool IsEnabled() => enabled;

    public void SetEnabled(bool value) => enabled = value;

    /// <summary>
    /// Null until SetItems runs; getter and setter pass the same list reference, so edits by
    /// callers change this model.
    /// </summary>
    List<LongId> items;

    public List<LongId> GetItems() => items;

    public void SetItems(List<LongId> value) => items = value;

    List<LongId> history;

    public List<LongId> GetHistory() => history;

    public void SetHistory(List<LongId> value) => history = value;
}
