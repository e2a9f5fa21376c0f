/// <summary>
/// The bounding volume of another model of the project: the model's id and its bounding volume
/// as the service writes it (BoundingVolumeExtensions.ToBoundingVolume).
/// </summary>
public sealed class ModelReference {
    private long id;

    private string name;

    public long GetId() {
        return id;
    }

    public void SetId(long value) {
        id = value;
    }

    public string GetName() {
        return name;
    }

    public void SetName(string value) {
        name = value;
    }
}
