internal sealed class FlowOptions : EntityBase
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
