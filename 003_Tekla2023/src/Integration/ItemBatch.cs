using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Groups a key, an optional owner and a list of items and handles them together. ConvertItems maps
/// every item and then the owner through oao into one list. ProcessItems calls hwi on the owner
/// first and then krv on each item in list order.
/// </summary>
public sealed class ItemBatch
{
    private readonly string key;
    private readonly zk owner;
    private readonly List<amt> items;

    public ItemBatch(string name, zk? builderModel, List<amt> latestIntegratables)
    {
        this.key = name;
        this.owner = builderModel;
        // The list is kept by reference, so later changes the caller makes to it show up in
        // GetItems, ConvertItems and ProcessItems.
        this.items = latestIntegratables;
    }

    public string GetKey()
    {
        return this.key;
    }

    public zk? GetOwner()
    {
        return this.owner;
    }

    public List<amt> GetItems()
    {
        return this.items;
    }

    public List<aag> ConvertItems()
    {
        var integrationPoints = this.GetItems();
        List<aag>? latestConnectionInformationList;

        if (integrationPoints == null)
        {
            latestConnectionInformationList = null;
        }
        else
        {
            latestConnectionInformationList =
                integrationPoints.Select(item => item.oao()).ToList();
        }

        // A null item list becomes an empty list here, so the owner's entry can still be appended.
        if (latestConnectionInformationList == null)
        {
            latestConnectionInformationList = new List<aag>();
        }

        var connectionInformationList = latestConnectionInformationList;
        var builderConnectionInformation = this.GetOwner();

        // The owner's entry is added last, and only when both the owner and its oao result are
        // non-null. For example, two items plus such an owner give three entries.
        if (builderConnectionInformation?.oao() != null)
        {
            connectionInformationList.Add(this.GetOwner().oao());
        }

        return connectionInformationList;
    }

    public void ProcessItems()
    {
        (this.GetOwner())?.hwi();
        var integration = this.GetItems();
        integration.ForEach(item => item.krv());
    }
}
