/*
 * Wraps a remote user service for login, session and user-lookup calls; most public methods create
 * a fresh client through AuxFactory.CreateAux and forward one request. ComputePasswordHash sits
 * under most password flows: it asks the service for a salt and iteration count per login name,
 * runs iterated SHA-256, and yields both a bare hash and a combined credential string.
 * CreateSession draws a random nonce, rehashes every authentication input with it, and sends the
 * nonce alongside. CreateSession and FetchUserDetails translate service validation errors into the
 * same specific exception types. BoundedItem is a plain holder of two long bounds, a name, a flag
 * and a child list.
 */
using System.Linq;

internal sealed partial class AuthFacade
{
/// <summary>
/// Stores the key in a static on AuxFactory, so the value is shared process-wide rather than passed
/// per call.
/// </summary>
public static void SetCurrentKey(string key)
{
AuxFactory.DefaultTitle = key;
}
/// <summary>
/// The reply is kept in a local and not returned, so the caller learns of failure only if
/// SendRequest throws.
/// </summary>
public static void SendRemoteRequest(string request)
{
AuxItem client = AuxFactory.CreateAux();
NordeBex.ClientLib.UserService.RemoteResponse response = client.SendRequest(request);
}
public static void SendKeyedRequest(string key, string request)
{
AuxItem client = AuxFactory.CreateAux();
NordeBex.ClientLib.UserService.RemoteResponse response = client.SendRequest(key, request);
}
/// <summary>
/// Costs one salt request, or two when the login names a second user.
/// </summary>
public static string ComposeCredential(string login, string password)
{
AuxItem client = AuxFactory.CreateAux();
return ComputePasswordHash(client, login, password).CombinedCredential;
}
/// <summary>
/// A ValidationException2 whose ErrorType matches one of three resource strings becomes
/// CredentialException, SessionException or LockoutException; any other failure, including an
/// unmatched ErrorType, is wrapped in LoginFailedException with the original as inner exception.
/// </summary>
private static AuthFacade.UserDetails FetchUserDetails(AuxItem client, string lookupKey)
{
try
{
return AuthFacade.UserDetails.FromViewUser(client.GetUser(lookupKey).User, lookupKey);
}
catch (System.Exception ex)
{
if (ex is RemoteXmlClient.ValidationException2)
{
string errorType = ((RemoteXmlClient.ValidationException2)ex).ErrorType;
// Checks run in order and the first match throws; a type matching none falls through to the
// generic wrap.
if (errorType == ResourceStrings.LookupString(-337286598))
{
throw new AuthFacade.CredentialException(ResourceStrings.LookupString(-337286653));
}
if (errorType == ResourceStrings.LookupString(-337286620))
{
throw new AuthFacade.SessionException(ResourceStrings.LookupString(-337286546));
}
if (errorType == ResourceStrings.LookupString(-337286640))
{
throw new AuthFacade.LockoutException(ResourceStrings.LookupString(-337286565));
}
}
throw new AuthFacade.LoginFailedException(ex.Message, ex);
}
}
public static AuthFacade.UserDetails GetUserDetails(string login, string password)
{
AuxItem client = AuxFactory.CreateAux();
// The combined credential, not the plain login, is the lookup key, so UserDetails.LookupKey ends
// up holding that credential.
return FetchUserDetails(client, ComputePasswordHash(client, login, password).CombinedCredential);
}
public static NordeBex.ClientLib.UserService.UserSessionClaims GetSessionClaims(string session)
{
AuxItem client = AuxFactory.CreateAux();
return client.GetSessionClaims(session).Value;
}
public static NordeBex.ClientLib.UserService.AuthorizeBegin BeginEmailAuthorization(string email)
{
AuxItem client = AuxFactory.CreateAux();
NordeBex.ClientLib.UserService.UserIdentity identity = new NordeBex.ClientLib.UserService.UserIdentity();
identity.Value = email;
identity.ValueType = NordeBex.ClientLib.UserService.UserIdentityTypeEnum.Email;
return client.AuthorizeBegin(identity, NordeBex.ClientLib.UserService.AuthenticationMethodReferenceEnum.EmailOneTimePassword, null).Value;
}
/// <summary>
/// The guard's exception is thrown inside the try, so the catch below rethrows it as
/// LoginFailedException.
/// </summary>
public static NordeBex.ClientLib.UserService.UserSession CreateSession(AuxItem client, NordeBex.ClientLib.UserService.UserIdentity identity, string login, System.Collections.Generic.IList<NordeBex.ClientLib.UserService.UserAuthenticationInput> inputs, string clientName)
{
try
{
if ((identity == null) && ((inputs == null) || !inputs.Any()))
{
throw new System.Exception(ResourceStrings.LookupString(-337286467));
}
// Four random nonzero bytes read as a uint give a decimal nonce; on a little-endian machine bytes
// 01 02 03 04 give "67305985". Because no byte is zero, the value is at least 16843009.
string nonce;
using (System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create())
{
byte[] buffer = new byte[4];
random.GetNonZeroBytes(buffer);
uint value = System.BitConverter.ToUInt32(buffer, 0);
nonce = value.ToString();
}
System.Collections.Generic.List<NordeBex.ClientLib.UserService.UserAuthenticationInput> encodedInputs = new System.Collections.Generic.List<NordeBex.ClientLib.UserService.UserAuthenticationInput>();
// With no identity, the login becomes a Login-typed identity.
if (identity == null)
{
identity = new NordeBex.ClientLib.UserService.UserIdentity
{
Value = login,
ValueType = NordeBex.ClientLib.UserService.UserIdentityTypeEnum.Login
};
}
if (inputs != null)
{
foreach (NordeBex.ClientLib.UserService.UserAuthenticationInput input in inputs)
{
string code = input.Code;
// A HashedPassword input arrives holding the plain password; it is replaced by the salted iterated
// PasswordHash, using the login or else the identity value. Every input, whatever its type, is
// then hashed together with the nonce.
if (input.CodeType == NordeBex.ClientLib.UserService.UserAuthenticationInputTypeEnum.HashedPassword)
{
code = ComputePasswordHash(client, login ?? identity.Value, input.Code).PasswordHash;
}
string encoded = PasswordEncoder.HashWithNonce(code, nonce);
encodedInputs.Add(new NordeBex.ClientLib.UserService.UserAuthenticationInput
{
Code = encoded,
CodeType = input.CodeType
});
}
}
// Only Code is replaced; each CodeType is kept, and the same nonce used for encoding is sent with
// the inputs.
return client.CreateSession(identity, encodedInputs, nonce, null, clientName).Value;
}
catch (System.Exception ex)
{
if (ex is RemoteXmlClient.ValidationException2)
{
string errorType = ((RemoteXmlClient.ValidationException2)ex).ErrorType;
if (errorType == ResourceStrings.LookupString(-337286598))
{
throw new AuthFacade.CredentialException(ResourceStrings.LookupString(-337286653));
}
if (errorType == ResourceStrings.LookupString(-337286620))
{
throw new AuthFacade.SessionException(ResourceStrings.LookupString(-337286546));
}
if (errorType == ResourceStrings.LookupString(-337286640))
{
throw new AuthFacade.LockoutException(ResourceStrings.LookupString(-337286565));
}
}
throw new AuthFacade.LoginFailedException(ex.Message, ex);
}
}
/// <summary>
/// No inputs are given, so an empty encoded list is sent.
/// </summary>
public static NordeBex.ClientLib.UserService.UserSession LoginWithIdentity(NordeBex.ClientLib.UserService.UserIdentity identity)
{
AuxItem client = AuxFactory.CreateAux();
return CreateSession(client, identity, null, null, null);
}
public static NordeBex.ClientLib.UserService.UserSession LoginWithInputs(string login, System.Collections.Generic.IList<NordeBex.ClientLib.UserService.UserAuthenticationInput> inputs)
{
AuxItem client = AuxFactory.CreateAux();
return CreateSession(client, null, login, inputs, null);
}
public static NordeBex.ClientLib.UserService.UserSession LoginWithCode(string login, string password, NordeBex.ClientLib.UserService.UserAuthenticationInputTypeEnum codeType, string code)
{
// The first input is always the password, so the second code may not also be HashedPassword.
if (codeType == NordeBex.ClientLib.UserService.UserAuthenticationInputTypeEnum.HashedPassword)
{
throw new System.Exception(ResourceStrings.LookupString(-337286519));
}
NordeBex.ClientLib.UserService.UserAuthenticationInput[] inputs = new NordeBex.ClientLib.UserService.UserAuthenticationInput[2];
NordeBex.ClientLib.UserService.UserAuthenticationInput passwordInput = new NordeBex.ClientLib.UserService.UserAuthenticationInput();
passwordInput.CodeType = NordeBex.ClientLib.UserService.UserAuthenticationInputTypeEnum.HashedPassword;
// The plain password goes in; CreateSession hashes it.
passwordInput.Code = password;
inputs[0] = passwordInput;
NordeBex.ClientLib.UserService.UserAuthenticationInput codeInput = new NordeBex.ClientLib.UserService.UserAuthenticationInput();
codeInput.CodeType = codeType;
codeInput.Code = code;
inputs[1] = codeInput;
return LoginWithInputs(login, inputs);
}
public static NordeBex.ClientLib.UserService.UserSession LoginWithInputArray(NordeBex.ClientLib.UserService.UserIdentity identity, string clientName, NordeBex.ClientLib.UserService.UserAuthenticationInput[] inputs)
{
AuxItem client = AuxFactory.CreateAux();
return CreateSession(client, identity, null, inputs, clientName);
}
public static AuthFacade.UserDetails LoadUserDetails(string lookupKey)
{
AuxItem client = AuxFactory.CreateAux();
return FetchUserDetails(client, lookupKey);
}
/// <summary>
/// Returns the text before the first colon, or the whole string; "alice:bob" gives "alice".
/// </summary>
public static string ExtractPrefix(string value)
{
if (value.Contains<char>(':'))
{
return value.Substring(0, value.IndexOf(':'));
}
return value;
}
/// <summary>
/// Each round hashes the previous 32-byte digest; count 2 gives SHA256(SHA256(utf8)). A count of
/// zero or less returns the raw UTF-8 bytes in Base64.
/// </summary>
public static string ComputeIteratedHash(string value, int count)
{
System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create();
byte[] data = System.Text.Encoding.UTF8.GetBytes(value);
for (int i = 0; i < count; i++)
{
data = sha.ComputeHash(data);
}
return System.Convert.ToBase64String(data);
}
/// <summary>
/// Returns only the inner iterated hash of password plus salt, without the extra salted round that
/// ComputePasswordHash adds, and hands the salt back through the out parameter.
/// </summary>
public static string HashPasswordForUser(string login, string password, out string salt)
{
login = login.Trim();
if (login.Contains<char>(':'))
{
throw new System.Exception(ResourceStrings.LookupString(-337286439));
}
NordeBex.ClientLib.UserService.ResponseSalt response = AuxFactory.CreateAux().GetSalt(login);
salt = response.Salt;
return ComputeIteratedHash(password + response.Salt, response.HashCount);
}
/// <summary>
/// A colon, or failing that a space, splits the login into two names: "alice:bob" or "alice bob"
/// gives user "alice" and otherUser "bob". A separator at index 0 is ignored, so ":bob" stays one
/// name.
/// </summary>
private static AuthFacade.PasswordHashResult ComputePasswordHash(AuxItem client, string login, string password)
{
login = login.Trim();
string user = login;
string otherUser = null;
int separator = login.IndexOf(':');
if (separator < 0)
{
separator = login.IndexOf(' ');
}
if (separator > 0)
{
user = login.Substring(0, separator);
otherUser = login.Substring(separator + 1);
}
NordeBex.ClientLib.UserService.ResponseSalt userSalt = client.GetSalt(user);
string hash, combined;
if (otherUser == null)
{
// Single user: SHA256 once over (iterated hash of password plus salt, HashCount rounds) plus the
// same salt.
hash = ComputeIteratedHash(ComputeIteratedHash(password + userSalt.Salt, userSalt.HashCount) + userSalt.Salt, 1);
combined = user + ResourceStrings.LookupString(-337315907) + hash;
}
else
{
NordeBex.ClientLib.UserService.ResponseSalt otherSalt = client.GetSalt(otherUser);
// Any nonzero Result on the second name's salt aborts with the service's message.
if (otherSalt.Result != 0)
{
throw new AuthFacade.LoginFailedException(otherSalt.Message, null);
}
// The password is salted and iterated with the second name's salt and count, but the outer round
// uses the first name's salt; the combined credential then carries both names.
hash = ComputeIteratedHash(ComputeIteratedHash(password + otherSalt.Salt, otherSalt.HashCount) + userSalt.Salt, 1);
combined = user + ResourceStrings.LookupString(-337315907) + otherUser + ResourceStrings.LookupString(-337315907) + hash;
}
return new AuthFacade.PasswordHashResult
{
CombinedCredential = combined,
PasswordHash = hash
};
}
public static NordeBex.ClientLib.UserService.ResponseExternalLogin GetExternalLoginInfo(string provider, string token)
{
AuxItem client = AuxFactory.CreateAux();
return client.ExternalLogin(provider, token);
}
/// <summary>
/// A flat copy of the service's user record plus the key it was fetched by.
/// </summary>
public sealed class UserDetails
{
public string LookupKey;
public int Id;
public string Email;
public string Login;
public string Guid;
public System.DateTime Created;
public System.DateTime Changed;
public string FirstName;
public string LastName;
public string Phone;
public string Company;
public string Language;
public bool Newsletter;
public bool IsActive;
/// <summary>
/// Copies field by field; Id comes from ID and Email from EMail.
/// </summary>
internal static AuthFacade.UserDetails FromViewUser(NordeBex.ClientLib.UserService.ViewUser user, string lookupKey)
{
AuthFacade.UserDetails details = new AuthFacade.UserDetails();
details.LookupKey = lookupKey;
details.Id = user.ID;
details.Guid = user.Guid;
details.Email = user.EMail;
details.Login = user.Login;
details.Created = user.Created;
details.Changed = user.Changed;
details.FirstName = user.FirstName;
details.LastName = user.LastName;
details.Company = user.Company;
details.Phone = user.Phone;
details.Language = user.Language;
details.Newsletter = user.Newsletter;
details.IsActive = user.IsActive;
return details;
}
}
/// <summary>
/// CombinedCredential serves as a lookup key and is returned by ComposeCredential; PasswordHash
/// feeds CreateSession's nonce encoding.
/// </summary>
private sealed class PasswordHashResult
{
public string CombinedCredential;
public string PasswordHash;
}
}
/// <summary>
/// Setters store values as given, with no check that the lower bound stays at or below the upper.
/// </summary>
public sealed class BoundedItem
{
private long lowerBound;
private long upperBound;
private string name;
private bool isEnabled;
private System.Collections.Generic.List<ProjectRecord2> children;
public long GetLowerBound()
{
return this.lowerBound;
}
public void SetLowerBound(long value)
{
this.lowerBound = value;
}
public long GetUpperBound()
{
return this.upperBound;
}
public void SetUpperBound(long value)
{
this.upperBound = value;
}
public string Name
{
get
{
return this.name;
}
set
{
this.name = value;
}
}
public bool GetIsEnabled()
{
return this.isEnabled;
}
public void SetIsEnabled(bool value)
{
this.isEnabled = value;
}
/// <summary>
/// Returns the stored list itself, so callers' changes show here; it is null until SetChildren is
/// called.
/// </summary>
public System.Collections.Generic.List<ProjectRecord2> GetChildren()
{
return this.children;
}
public void SetChildren(System.Collections.Generic.List<ProjectRecord2> value)
{
this.children = value;
}
}
