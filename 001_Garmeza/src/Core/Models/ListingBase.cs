/// <summary>
/// Base of the responses that ApiClientBase.PostRequest deserializes from the service's JSON.
/// </summary>
internal abstract class ListingBase {
}
