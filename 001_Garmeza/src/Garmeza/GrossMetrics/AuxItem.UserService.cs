using System.Collections.Generic;
using NordeBex.ClientLib.UserService;

/// <summary>
/// The calls of the user service (sign-in, sessions, accounts). Each call is one XML request named after the operation;
/// the answer is read into the response type.
/// </summary>
internal sealed partial class AuxItem
{
    private T Call<T>(RemoteXmlClient.RequestDescriptor request)
    {
        return (T)Deserializer.ReadValue(typeof(T), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), ExecuteRequest(request), ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>The ways the account with this e-mail address may sign in.</summary>
    public ResponseLoginOptions GetLoginOptions(string email)
    {
        return Call<ResponseLoginOptions>(BuildEntry("GetLoginOptions").AddAttribute("Email", email));
    }

    /// <summary>Starts an external (single sign-on) login: where to send the user, and the token to poll with.</summary>
    public ResponseExternalLoginRedirect GetExternalLoginRedirect(string email, string returnUrl, ExternalLoginUtilLoginResponseTypeEnum responseType)
    {
        return Call<ResponseExternalLoginRedirect>(BuildEntry("GetExternalLoginRedirect")
            .AddAttribute("Email", email)
            .AddAttribute("ReturnUrl", returnUrl ?? string.Empty)
            .AddSerialized("ResponseType", responseType));
    }

    /// <summary>The token of an external login started with GetExternalLoginRedirect, once the user has signed in.</summary>
    public ResponseAuth PollExternalLogin(string temporarySessionToken)
    {
        return Call<ResponseAuth>(BuildEntry("PollExternalLogin").AddAttribute("TemporarySessionToken", temporarySessionToken));
    }

    /// <summary>Signs in with a hashed password.</summary>
    public ResponseLoginAuthentication LoginAuthentication(string hashedPassword)
    {
        return Call<ResponseLoginAuthentication>(BuildEntry("LoginAuthentication").AddAttribute("Password", hashedPassword));
    }

    /// <summary>Stores the password kept on this computer on the server as well.</summary>
    public RemoteResponse SyncPassword(string password)
    {
        return Call<RemoteResponse>(BuildEntry("SyncPassword").AddAttribute("Password", password));
    }

    /// <summary>Sends a request (e.g. a validation or reset e-mail) for an account.</summary>
    public RemoteResponse SendRequest(string request)
    {
        return Call<RemoteResponse>(BuildEntry("SendRequest").AddAttribute("Request", request));
    }

    public RemoteResponse SendRequest(string key, string request)
    {
        return Call<RemoteResponse>(BuildEntry("SendRequest").AddAttribute("Key", key).AddAttribute("Request", request));
    }

    public ResponseUser GetUser(string lookupKey)
    {
        return Call<ResponseUser>(BuildEntry("GetUser").AddAttribute("LookupKey", lookupKey));
    }

    public ResponseUserSessionClaims GetSessionClaims(string session)
    {
        return Call<ResponseUserSessionClaims>(BuildEntry("GetSessionClaims").AddAttribute("Session", session));
    }

    public ResponseAuthorizeBegin AuthorizeBegin(UserIdentity identity, AuthenticationMethodReferenceEnum method, string clientName)
    {
        return Call<ResponseAuthorizeBegin>(BuildEntry("AuthorizeBegin")
            .AddSerialized("Identity", identity)
            .AddSerialized("Method", method)
            .AddAttribute("ClientName", clientName ?? string.Empty));
    }

    public ResponseUserSession CreateSession(UserIdentity identity, List<UserAuthenticationInput> inputs, string nonce, string scope, string clientName)
    {
        return Call<ResponseUserSession>(BuildEntry("CreateSession")
            .AddSerialized("Identity", identity)
            .AddSerialized("Inputs", inputs)
            .AddAttribute("Nonce", nonce)
            .AddAttribute("Scope", scope ?? string.Empty)
            .AddAttribute("ClientName", clientName ?? string.Empty));
    }

    /// <summary>The salt and the number of hash rounds of an account's password.</summary>
    public ResponseSalt GetSalt(string login)
    {
        return Call<ResponseSalt>(BuildEntry("GetSalt").AddAttribute("Login", login));
    }

    public ResponseExternalLogin ExternalLogin(string provider, string token)
    {
        return Call<ResponseExternalLogin>(BuildEntry("ExternalLogin").AddAttribute("Provider", provider).AddAttribute("Token", token));
    }
}
