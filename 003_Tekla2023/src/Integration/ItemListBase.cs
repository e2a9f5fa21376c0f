using System.Collections.Generic;

/// <summary>
/// Base class for types that keep a list of UploadFileHandler. Subclasses fill it through
/// SetItemList, and callers get that same list object back from ReadItems.
/// </summary>
public abstract class ItemListBase
{
    private List<UploadFileHandler> itemList;

    protected List<UploadFileHandler> GetItemList()
    {
        return this.itemList;
    }

    protected void SetItemList(List<UploadFileHandler> argument)
    {
        this.itemList = argument;
    }

    public List<UploadFileHandler> ReadItems()
    {
        return this.GetItemList();
    }
}
