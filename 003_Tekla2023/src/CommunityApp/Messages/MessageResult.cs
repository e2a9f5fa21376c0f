/// <summary>
/// The service's answer to a <see cref="ProjectMessage"/>.
/// </summary>
internal sealed class MessageResult : ListingBase
{
}
