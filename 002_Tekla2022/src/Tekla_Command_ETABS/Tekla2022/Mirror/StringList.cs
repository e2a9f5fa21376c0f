/*
 * Keeps saved query strings in an in-memory list, ignoring the model object argument, so Exists
 * can later check whether a query was stored.
 */
using System.Collections.Generic;
// ReSharper disable All


internal sealed class StringList : IStorageWriter
{
    private List<string> items = new List<string>();

    public void SaveItem(
        bnr instanceModelObject,
        string queryString)
    {
        this.items.Add(queryString);
    }

    public void SaveItems(
        bnr instanceModelObject,
        IEnumerable<string> queryStrings)
    {
        this.items.AddRange(queryStrings);
    }

    /// <summary>
    /// Duplicates are kept, and the lookup scans the list linearly.
    /// </summary>
    public bool Exists(string query) => this.items.Contains(query);
}
