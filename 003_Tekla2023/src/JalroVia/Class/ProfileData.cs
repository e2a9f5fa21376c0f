/// <summary>
/// A mutable holder for a profile's name, description, optional weight, code, category and owning
/// Layer2. Name is a property, while the other values use pairs of getter and setter methods. No
/// accessor validates its input, so each setter stores exactly the value passed, including null,
/// and the weight stays null until it is set.
/// </summary>
public sealed class ProfileData
{
    private string name;
    private string description;
    private double? weight;
    private string code;
    private string category;
    private Layer2 owner;
    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
    public string GetDescription()
    {
        return description;
    }
    public void SetDescription(string value)
    {
        description = value;
    }
    public double? GetWeight()
    {
        return weight;
    }
    public void SetWeight(double? value)
    {
        weight = value;
    }
    public string GetCode()
    {
        return code;
    }
    public void SetCode(string value)
    {
        code = value;
    }
    public string GetCategory()
    {
        return category;
    }
    public void SetCategory(string value)
    {
        category = value;
    }
    public Layer2 GetOwner()
    {
        return owner;
    }
    public void SetOwner(Layer2 value)
    {
        owner = value;
    }
}
