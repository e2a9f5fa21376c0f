/// <summary>
/// Base of the requests that ApiClientBase.PostRequest serializes to JSON and posts;
/// TResponse names the response type that the service answers with.
/// </summary>
internal abstract class RequestBase<TResponse> where TResponse : ListingBase {
}
