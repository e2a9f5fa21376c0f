/// <summary>
/// The kind of credential that a request to the Calbedex service carries.
/// </summary>
public enum AuthenticationKind
{
    NordeBexAuth,
    ServiceToken
}
