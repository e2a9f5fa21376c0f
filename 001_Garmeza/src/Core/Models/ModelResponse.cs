/// <summary>
/// Listing response carrying one Alignment value.
/// </summary>
internal sealed class ModelResponse : ListingBase {
    public Alignment ResponseEnum;
}
