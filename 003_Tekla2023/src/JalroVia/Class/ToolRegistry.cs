/// <summary>
/// Fills the inherited item list with upload handlers in a fixed order: five always, then three
/// more only when includeOptional is true, with su always added last.
/// </summary>
public class ToolRegistry : ItemListBase
{
    public ToolRegistry(bool includeOptional)
    {
        SetItemList(new System.Collections.Generic.List<UploadFileHandler>
        {
            new bhw(),
            new ahm(),
            new mf(),
            new fi(),
            new IfcPropertyDefinition(),
        });
        if (includeOptional)
        {
            GetItemList().Add(new art());
            GetItemList().Add(new ana());
            GetItemList().Add(new avu());
        }
        GetItemList().Add(new su());
    }
}
