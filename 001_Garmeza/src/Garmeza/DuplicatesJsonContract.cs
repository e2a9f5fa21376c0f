/*
 * Plain data holder with settable properties: a list of ids, two single ids, folder tags and an
 * item state.
 */
using System.Collections.Generic;

public sealed class SelectionCriteria
{
    public List<long> Ids { get; set; }
    public long FirstId { get; set; }
    public long SecondId { get; set; }
    public List<FolderTag> Items { get; set; }
    public ItemState Source { get; set; }
}
