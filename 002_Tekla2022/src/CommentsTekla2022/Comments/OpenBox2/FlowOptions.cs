/// <summary>
/// Options holding a single settable UseNewFlow flag, kept in a plain backing field.
/// </summary>
internal sealed class FlowOptions : ListingBase
{
    private bool useNewFlow;

    public bool UseNewFlow
    {
        get
        {
            return useNewFlow;
        }
        set
        {
            useNewFlow = value;
        }
    }
}
