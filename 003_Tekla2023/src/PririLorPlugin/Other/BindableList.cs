using System.Collections.Generic;
using System.Collections.ObjectModel;

/// <summary>
/// A list that a WPF list control binds to: it tells the control when items are added, removed or replaced.
/// </summary>
public sealed class BindableList<T> : ObservableCollection<T>
{
    public BindableList()
    {
    }

    public BindableList(IEnumerable<T> items)
        : base(items)
    {
    }
}
