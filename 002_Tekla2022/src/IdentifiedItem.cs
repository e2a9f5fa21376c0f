/// <summary>
/// Plain mutable pair of a numeric Id and a Name, with no validation on either property.
/// </summary>
internal sealed class IdentifiedItem
{
    private long _id;
    public long Id
    {
        get
        {
            return this._id;
        }
        set
        {
            this._id = value;
        }
    }
    private string _name;
    public string Name
    {
        get
        {
            return this._name;
        }
        set
        {
            this._name = value;
        }
    }
}
