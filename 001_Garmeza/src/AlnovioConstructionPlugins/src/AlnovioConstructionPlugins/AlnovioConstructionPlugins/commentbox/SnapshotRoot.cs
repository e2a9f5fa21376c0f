/// <summary>
/// The model file of a snapshot export (ModelSnapshot.Root) and how it is to be shown:
/// only its surroundings, with grid lines, with rooms (PrintOptionsMapper turns it into ViewOptions).
/// </summary>
public sealed class SnapshotRoot
{
    private BuildingModelSource _building;

    private bool _onlySurroundings;

    private bool _showGridlines;

    private bool _showRooms;

    public BuildingModelSource Details
    {
        get
        {
            return _building;
        }
        set
        {
            _building = value;
        }
    }

    public BuildingModelSource Building
    {
        get
        {
            return _building;
        }
    }

    public bool GetOnlySurroundings()
    {
        return _onlySurroundings;
    }

    public bool GetShowDetails()
    {
        return _showGridlines || _showRooms;
    }

    public void CanDownload(bool value)
    {
        _onlySurroundings = value;
    }

    public void CanPrint(bool value)
    {
        _showGridlines = value;
    }

    public void CanOverwrite(bool value)
    {
        _showRooms = value;
    }
}
