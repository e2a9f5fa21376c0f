/// <summary>
/// Pairs two LinkedNode references, set by the constructor and publicly writable afterward.
/// </summary>
[SchemaVersion(2)]
[Payload(0)]
internal sealed class EdgePair
{
    public LinkedNode First;
    public LinkedNode Second;


    public EdgePair(LinkedNode first, LinkedNode second)
    {
        First = first;
        Second = second;
    }
}
