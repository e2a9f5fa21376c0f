/// <summary>
/// Mutable state record for one item. It has two long codes exposed as properties and enabled,
/// visible and locked flags behind get/set method pairs. All of them default to zero or false and
/// are stored without checks.
/// </summary>
public sealed class ItemState
{
    private long itemCode;

    private long linkCode;

    private bool enabled;

    private bool visible;

    private bool locked;

    public long ItemCode
    {
        get
        {
            return itemCode;
        }
        set
        {
            itemCode = value;
        }
    }

    public long LinkCode
    {
        get
        {
            return linkCode;
        }
        set
        {
            linkCode = value;
        }
    }

    public bool IsEnabled ()
    {
        return enabled;
    }

    public void SetEnabled (bool value)
    {
        enabled = value;
    }

    public bool IsVisible ()
    {
        return visible;
    }

    public void SetVisible (bool value)
    {
        visible = value;
    }

    public bool IsLocked ()
    {
        return locked;
    }

    public void SetLocked (bool value)
    {
        locked = value;
    }
}
