/// <summary>
/// Read-only value holding one LongPoint and two SceneNode values, fixed by the constructor and
/// unchangeable afterward.
/// </summary>
[SchemaVersion(1)]
[IsReadOnly]
internal struct Triplet {
    public readonly LongPoint First;
    public readonly SceneNode Second;
    public readonly SceneNode Third;

    public Triplet(LongPoint first, SceneNode second, SceneNode third) {
        First = first;
        Second = second;
        Third = third;
    }
}
