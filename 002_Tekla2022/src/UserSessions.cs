/*
 * Wraps a remote user service for looking up users and opening sessions, and also holds four
 * unrelated helpers: a file request with an id and hash, a disposable copy of an executable, a
 * text annotation drawing element and a grid column descriptor. The session and lookup methods
 * build a client with DefaultCredentials.CreateDefaults(), derive salted password digests through
 * CreateCredentialPair and HashRepeatedly, and send the request. FetchUserInfo and
 * CreateUserSession turn server result codes into LoginRefusedException, TemporaryLockException,
 * SessionExpiredException or UserServiceException. TempFileCopy needs SourcePath, which
 * LocateSourceFile sets, before CopyTo, and Dispose deletes whatever path CopyTo recorded.
 * Annotation2 round-trips through split text parts and an XML element, and can be moved, scaled
 * and rotated in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using NordeBex.ClientLib.UserService;

// ReSharper disable All

internal sealed partial class UserSessions
{
	/// <summary>
	/// Used only by BeginEmailAuthorization to tag the login as the identity value.
	/// </summary>
	private const UserIdentityTypeEnum EmailAuthorizationIdentityType = (UserIdentityTypeEnum)2;

	/// <summary>
	/// Code type given to the first of the two inputs that OpenSessionWithCode builds.
	/// </summary>
	private const UserAuthenticationInputTypeEnum PrimaryCodeType = (UserAuthenticationInputTypeEnum)1;

	public static void SetEndpoint(string _service)
	{
		// Only assigns the static DefaultCredentials.Key; the other methods build their clients
		// through CreateDefaults().
		DefaultCredentials.Key = _service;
	}

	public static void ForwardRemoteCall(string _uri)
	{
		// Each call builds a new default client and hands the URI to cvq; nothing is returned.
		DefaultCredentials.CreateDefaults().cvq(_uri);
	}

	public static void SendRemoteCommand(string _uri, string _ipAddress)
	{
		DefaultCredentials.CreateDefaults().cvr(_uri, _ipAddress);
	}

	public static string BuildCredentialToken(string _uri, string _ipAddress)
	{
		// Returns only the Token of the pair; the URI takes the login position and the IP address
		// the password position of CreateCredentialPair.
		return CreateCredentialPair(DefaultCredentials.CreateDefaults(), _uri, _ipAddress).Token;
	}

	/// <summary>
	/// Looks the value up through cul and maps the user. The catch turns the server result code ehv
	/// into one of three specific exceptions and wraps every other failure in UserServiceException,
	/// keeping the original as the inner exception.
	/// </summary>
	private static UserRecord FetchUserInfo(LayerFactory _client, string _login)
	{
		try
		{
			UserRecord _session = UserRecord.FromViewUser(_client.cul(_login).User, _login);
			return _session;
		}
		catch (Exception _ex)
		{
			if (_ex is Layers.ServerExceptionBase)
			{
				string _resultCode = (_ex as Layers.ServerExceptionBase).ehv;
				if (_resultCode == StringPool.GetString(744464685))
				{
					throw new LoginRefusedException(StringPool.GetString(744464754));
				}
				else if (_resultCode == StringPool.GetString(744464731))
				{
					throw new TemporaryLockException(StringPool.GetString(744464737));
				}
				else if (_resultCode == StringPool.GetString(744464711))
				{
					throw new SessionExpiredException(StringPool.GetString(744464778));
				}
				else throw new UserServiceException(_ex.Message, _ex);
			}
			else throw new UserServiceException(_ex.Message, _ex);
		}
	}

	/// <summary>获取用户会话记录。</summary>
	/// <param name="_login">用户登录</param>
	/// <param name="_password">用户密码</param>
	/// <returns></returns>
	public static UserRecord FetchUserInfoByLogin(string _login, string _password)
	{
		LayerFactory _client = DefaultCredentials.CreateDefaults();
		// The value passed as the login is the credential token (names, separator and digest), so
		// the returned record's Reference holds that token rather than the bare login.
		UserRecord _session = FetchUserInfo(_client, CreateCredentialPair(_client, _login, _password).Token);
		return _session;
	}

	/// <summary>获取会话声明。</summary>
	/// <param name="_uri"></param>
	/// <returns></returns>
	public static UserSessionClaims GetSessionClaims(string _uri)
	{
		LayerFactory _client = DefaultCredentials.CreateDefaults();
		// Returns the Value of the cuk response without any error mapping.
		UserSessionClaims _sessionClaims = _client.cuk(_uri).Value;
		return _sessionClaims;
	}

	public static AuthorizeBegin BeginEmailAuthorization(string _login)
	{
		LayerFactory _client = DefaultCredentials.CreateDefaults();
		UserIdentity _identity = new UserIdentity();
		_identity.Value = _login;
		_identity.ValueType = EmailAuthorizationIdentityType;

		// Starts an email one-time-password flow for the identity; the third argument is passed as
		// null.
		AuthorizeBegin _begin = _client.ctj(_identity, AuthenticationMethodReferenceEnum.EmailOneTimePassword, null).Value;
		return _begin;
	}

	/// <summary>Creates a user session and returns the record.</summary>
	/// <param name="_client">Service client.</param>
	/// <param name="_identity">User identity; built from the login when not specified.</param>
	/// <param name="_login">User login.</param>
	/// <param name="_authenticationInput">Authentication inputs.</param>
	/// <param name="_ipAddress">Client address.</param>
	/// <exception cref="LoginRefusedException"></exception>
	/// <exception cref="TemporaryLockException"></exception>
	/// <exception cref="SessionExpiredException"></exception>
	/// <exception cref="UserServiceException">
	/// General exception.
	/// </exception>
	/// <returns></returns>
	public static UserSession CreateUserSession(
		LayerFactory _client,
		UserIdentity _identity,
		string _login,
		IList<UserAuthenticationInput> _authenticationInput,
		string _ipAddress)
	{
		try
		{
			// With no identity, at least one input is required. The Exception thrown here is
			// caught below and, having no ehv code, is rethrown as UserServiceException.
			if (_identity == null)
			{
				if (_authenticationInput == null || !_authenticationInput.Any())
					throw new Exception(StringPool.GetString(744464816));
			}

			string _nonce;
			// A fresh nonce for each call: four non-zero random bytes are read as an unsigned
			// integer, in the byte order BitConverter uses on this machine, and written in
			// decimal. Its value is therefore at least 16843009 (0x01010101).
			using (RandomNumberGenerator _rng = RandomNumberGenerator.Create())
			{
				byte[] _key = new byte[4];
				_rng.GetNonZeroBytes(_key);
				uint _token = BitConverter.ToUInt32(_key, 0);
				_nonce = _token.ToString();
			}

			List<UserAuthenticationInput> _authList = new List<UserAuthenticationInput>();

			// The identity must be defaulted before the loop, because the HashedPassword branch
			// falls back to _identity.Value when _login is null.
			if (_identity == null)
				_identity = new UserIdentity() { Value = _login, ValueType = UserIdentityTypeEnum.Login };

			if (_authenticationInput != null)
			{
				foreach (UserAuthenticationInput _auth in _authenticationInput)
				{
					string _code = _auth.Code;

					// A HashedPassword input carries the plain password. It is replaced by the
					// digest from CreateCredentialPair, so only the salted digest, not the
					// password, reaches the nonce step.
					if (_auth.CodeType == UserAuthenticationInputTypeEnum.HashedPassword)
						_code = CreateCredentialPair(_client, _login ?? _identity.Value, _auth.Code).Digest;

					// Every code, hashed or not, is combined with the nonce before sending, and
					// the same nonce is passed to cti below.
					string _hmac = OtpGenerator.HashWithSalt(_code, _nonce);

					_authList.Add(new UserAuthenticationInput
					{
						Code = _hmac,
						CodeType = _auth.CodeType
					});
				}
			}

			// With a given identity and no inputs, _authList is empty and the call is still made.
			UserSession _session = _client.cti(_identity, _authList, _nonce, null, _ipAddress).Value;

			return _session;

		}
		catch (Exception _ex)
		{
			// Same result-code mapping as FetchUserInfo.
			if (_ex is Layers.ServerExceptionBase)
			{
				string _resultCode = (_ex as Layers.ServerExceptionBase).ehv;
				if (_resultCode == StringPool.GetString(744464685))
				{
					throw new LoginRefusedException(StringPool.GetString(744464754));
				}
				else if (_resultCode == StringPool.GetString(744464731))
				{
					throw new TemporaryLockException(StringPool.GetString(744464737));
				}
				else if (_resultCode == StringPool.GetString(744464711))
				{
					throw new SessionExpiredException(StringPool.GetString(744464778));
				}
				else throw new UserServiceException(_ex.Message, _ex);
			}
			else throw new UserServiceException(_ex.Message, _ex);
		}
	}

	/// <summary>Creates a user session for the given identity.</summary>
	/// <param name="_identity">User identity.</param>
	/// <returns></returns>
	public static UserSession OpenSessionForIdentity(UserIdentity _identity)
	{
		// Identity only: with no login, inputs or address, cti receives an empty input list.
		return CreateUserSession(DefaultCredentials.CreateDefaults(), _identity, null, null, null);
	}

	public static UserSession OpenSessionWithInputs(string _login, IList<UserAuthenticationInput> _authenticationInput)
	{
		return CreateUserSession(DefaultCredentials.CreateDefaults(), null, _login, _authenticationInput, null);
	}

	public static UserSession OpenSessionWithCode(string _login, string _primaryCode, UserAuthenticationInputTypeEnum _codeType, string _code)
	{
		// HashedPassword is refused with a plain Exception thrown outside any catch, so callers
		// see it unwrapped rather than as UserServiceException.
		if (_codeType == UserAuthenticationInputTypeEnum.HashedPassword)
			throw new Exception(StringPool.GetString(744464892));

		// Builds two inputs: the primary code tagged with PrimaryCodeType and the second code with
		// the caller's type. CreateUserSession combines both with its nonce.
		UserSession _session = OpenSessionWithInputs(_login, new UserAuthenticationInput[]
		{
				new UserAuthenticationInput
				{
					CodeType = PrimaryCodeType,
					Code = _primaryCode
				},
				new UserAuthenticationInput
				{
					CodeType = _codeType,
					Code = _code
				}
		});

		return _session;
	}

	public static UserSession OpenSessionWithAuthInputs(UserIdentity _identity, string _ipAddress, UserAuthenticationInput[] _authenticationInput)
	{
		// The only overload besides CreateUserSession that forwards a client address.
		return CreateUserSession(DefaultCredentials.CreateDefaults(), _identity, null, _authenticationInput, _ipAddress);
	}

	/// <summary>Gets user session record.</summary>
	/// <param name="_login">User login.</param>
	/// <returns></returns>
	public static UserRecord FetchUserInfo(string _login)
	{
		UserRecord _session = FetchUserInfo(DefaultCredentials.CreateDefaults(), _login);
		return _session;
	}

	/// <summary>Returns the part of the text before the first colon.</summary>
	/// <param name="_query">Specified text.</param>
	/// <returns>Returns the text before the first colon, or the whole text when it has none.</returns>
	public static string ExtractPrefix(string _query)
	{
		// Example: "a:b:c" gives "a", "abc" is returned unchanged, and ":x" gives an empty string.
		if (_query.Contains(':'))
		{
			return _query.Substring(0, _query.IndexOf(':'));
		}
		else return _query;
	}

	/// <summary>Calculates the SHA-256 value specified number of times.</summary>
	/// <param name="_password">Specified password.</param>
	/// <param name="_hashCount">Specified hash count.</param>
	/// <returns>Returns the calculated SHA-256 value.</returns>
	public static string HashRepeatedly(string _password, int _hashCount)
	{
		// Hashes the UTF-8 bytes, then rehashes each 32-byte result. A count of zero or less
		// returns the Base64 of the input bytes themselves; any positive count gives a
		// 44-character Base64 string.
		SHA256 _sha256 = SHA256.Create();

		byte[] _hash = Encoding.UTF8.GetBytes(_password);

		for (int _index = 0; _index < _hashCount; _index++)
			_hash = _sha256.ComputeHash(_hash);

		return Convert.ToBase64String(_hash);
	}

	/// <summary>
	/// Calculates the salted password hash for the specified user.
	/// </summary>
	/// <returns>
	/// Returns the calculated password hash.
	/// </returns>
	public static string ComputeSaltedHash(
		string _login, string _password, out string _salt)
	{
		// The trimmed login may not contain a colon, the character that ExtractPrefix and
		// CreateCredentialPair split on.
		_login = _login.Trim();
		if (_login.Contains(':'))
			throw new Exception(StringPool.GetString(744467980));

		ResponseSalt _response = DefaultCredentials
			.CreateDefaults()
			.cuj(_login);

		_salt = _response.Salt;

		// This equals the inner round of CreateCredentialPair's digest, without the extra pass
		// over hash plus salt. The salt is also handed back through the out parameter.
		return HashRepeatedly
		(
			_password + _response.Salt,
			_response.HashCount
		);
	}

	/// <summary>Creates authentication data for the given login and password.</summary>
	/// <param name="_client">Service client.</param>
	/// <param name="_login">User login.</param>
	/// <param name="_password">User password.</param>
	/// <returns></returns>
	private static CredentialPair CreateCredentialPair(LayerFactory _client, string _login, string _password)
	{
		// Splits the login at the first colon or, when there is none, at the first space; e.g.
		// "ann:bob" gives "ann" and "bob". A separator at index 0 leaves the whole text as the
		// login name.
		_login = _login.Trim();
		string _loginName = _login;
		string _delegload = null;
		int _index = _login.IndexOf(':');
		if (_index < 0) _index = _login.IndexOf(' ');
		if (_index > 0)
		{
			_loginName = _login.Substring(0, _index);
			_delegload = _login.Substring(_index + 1);
		}

		// The first name's salt is always fetched, because its Salt feeds the final round in both
		// branches.
		ResponseSalt _ns = _client.cuj(_loginName);
		string _response;
		string _login_response;
		if (_delegload == null)
		{
			// digest = Base64(SHA-256(UTF-8(HashRepeatedly(password + salt, HashCount) + salt))).
			// The token is the login name, a pooled separator, then the digest.
			_response = HashRepeatedly(HashRepeatedly(_password + _ns.Salt, _ns.HashCount) + _ns.Salt, 1);
			_login_response = _loginName + StringPool.GetString(744373407) + _response;
		}
		else
		{
			// In the two-name form the password is hashed with the second name's salt and count,
			// but the final round still uses the first name's salt. A non-zero Result from this
			// lookup aborts with its Message.
			ResponseSalt _as = _client.cuj(_delegload);
			if (_as.Result != 0)
				throw new UserServiceException(_as.Message, null);

			_response = HashRepeatedly(HashRepeatedly(_password + _as.Salt, _as.HashCount) + _ns.Salt, 1);
			_login_response = _loginName + StringPool.GetString(744373407) + _delegload + StringPool.GetString(744373407) + _response;
		}
		// Token is what callers send as a login value; Digest alone is what CreateUserSession
		// combines with the nonce.
		CredentialPair _return = new CredentialPair();
		_return.Token = _login_response;
		_return.Digest = _response;

		return _return;
	}

	/// <summary>Gets external login.</summary>
	/// <param name="_external">External login identifier.</param>
	/// <param name="_asURI">AS service URI.</param>
	/// <returns></returns>
	public static ResponseExternalLogin GetExternalLogin(string _external, string _asURI)
	{
		// Unlike FetchUserInfo and CreateUserSession, errors from cue are not translated here.
		ResponseExternalLogin _response = DefaultCredentials
			.CreateDefaults()
			.cue(_external, _asURI);

		return _response;
	}

	/// <summary>
	/// Flat copy of a service user, plus Reference, the exact value the lookup was made with.
	/// </summary>
	public sealed class UserRecord
	{
		#region Fields
		public string Reference;
		public int UserId;
		public string Email;
		public string Login;
		public string Guid;
		public DateTime Created;
		public DateTime Changed;
		public string FirstName;
		public string LastName;
		public string Phone;
		public string Company;
		public string Language;
		public bool Newsletter;
		public bool IsActive;
		#endregion
		#region Methods
		/// <summary>
		/// Copies field by field from the ViewUser; Reference is the caller's lookup value, not
		/// _user.Login.
		/// </summary>
		internal static UserRecord FromViewUser(ViewUser _user, string _login)
		{
			UserRecord _session = new UserRecord();
			_session.Reference = _login;
			_session.UserId = _user.ID;
			_session.Guid = _user.Guid;
			_session.Email = _user.EMail;
			_session.Login = _user.Login;
			_session.Created = _user.Created;
			_session.Changed = _user.Changed;
			_session.FirstName = _user.FirstName;
			_session.LastName = _user.LastName;
			_session.Company = _user.Company;
			_session.Phone = _user.Phone;
			_session.Language = _user.Language;
			_session.Newsletter = _user.Newsletter;
			_session.IsActive = _user.IsActive;

			return _session;
		}
		#endregion
	}

	/// <summary>
	/// Result of CreateCredentialPair: Token holds the name or names joined with the digest, and
	/// Digest holds only the salted hash.
	/// </summary>
	private sealed class CredentialPair
	{
		public string Token;
		public string Digest;
	}
}

/// <summary>
/// Adds a file id and a hash to FileRequestBase, each held in a plain backing field.
/// </summary>
internal sealed class FileResource : FileRequestBase
{
	public string FileId
	{
		get
		{
			return this.fileId;
		}
		set
		{
			this.fileId = value;
		}
	}

	public string Hash
	{
		get
		{
			return this.hash;
		}
		set
		{
			this.hash = value;
		}
	}

	private string fileId;

	private string hash;
}

public sealed class TempFileCopy : IDisposable
{
	/// <inheritdoc />
	public void Dispose()
	{
		// File.Exists returns false for a null path, so Dispose before CopyTo, or a second
		// Dispose, deletes nothing.
		this.DeleteCopy();
		this.copyPath = null;
	}

	/// <summary>
	/// Locates the vendor executable in its folder beside the plugin folder.
	/// </summary>
	/// <exception cref="T:System.IO.FileNotFoundException">Throws <see cref="T:System.IO.FileNotFoundException"/> if the vendor executable cannot be found.</exception>
	public void LocateSourceFile()
	{
		string text = StringPool.GetString(744485449);
		string location = Assembly.GetExecutingAssembly().Location;
		// Cuts the assembly path at the last ordinal match of a pooled marker to reach the parent
		// folder. If the marker is absent, LastIndexOf gives -1 and Remove throws
		// ArgumentOutOfRangeException.
		string text2 = location.Remove(location.LastIndexOf(StringPool.GetString(744417086), StringComparison.Ordinal));
		// The executable is expected under a pooled sub-folder of that parent, and the exception
		// message carries the full path that was tried.
		string text3 = Path.Combine(text2, Path.Combine(StringPool.GetString(744485480), text));
		if (!File.Exists(text3))
		{
			throw new FileNotFoundException(StringPool.GetString(744485534) + text3);
		}
		this.SourcePath = text3;
	}

	/// <summary>
	/// Copies the source file into the given directory unless it is already there.
	/// </summary>
	/// <param name="executionPath">
	/// Path to execute from.
	/// </param>
	public void CopyTo(string executionPath)
	{
		try
		{
			if (Directory.Exists(executionPath))
			{
				string text = Path.Combine(executionPath, Path.GetFileName(this.SourcePath));
				// copyPath is recorded before the existence check, so a file already present is
				// reused without copying and is still deleted by Dispose.
				this.copyPath = text;
				if (File.Exists(this.copyPath))
				{
					return;
				}
				File.Copy(this.SourcePath, this.copyPath);
			}
			else
			{
				// A missing directory is raised as IOException so that it reaches the same catch
				// as copy failures.
				throw new IOException(StringPool.GetString(744485550) + executionPath);
			}
		}
		catch (IOException ex)
		{
			// Only IOException and its subclasses are caught: they are logged and the message is
			// passed to ModelHelpers2.IterateStrings. Other exceptions, such as
			// UnauthorizedAccessException, propagate.
			Logger.LogFatal(StringPool.GetString(744485591), ex);
			ModelHelpers2.IterateStrings(new string[]
			{
				ex.Message
			});
		}
	}

	/// <summary>
	/// Deletes the temporary executable.
	/// </summary>
	private void DeleteCopy()
	{
		try
		{
			if (File.Exists(this.copyPath))
			{
				File.Delete(this.copyPath);
			}
		}
		catch (Exception ex)
		{
			// Delete failures are logged and not rethrown, so Dispose does not throw for them.
			Logger.LogFatal(StringPool.GetString(744485466), ex);
		}
	}

	private string copyPath;

	public string SourcePath;
}

/// <summary>
/// Text placed at Origin with Angle and an alignment, tied to a segment from StartPoint to
/// EndPoint. Most geometry overrides act only on the two segment ends.
/// </summary>
internal sealed class Annotation2 : XmlElementBase2
{
	public string Text;

	public Point2D Origin;

	public double Angle;

	public Annotation2.Alignment Alignment2;

	public Vector32 StartPoint;

	public Vector32 EndPoint;

	public Annotation2(string text, Point2D origin, double angle, Annotation2.Alignment alignment, Vector32 startPoint, Vector32 endPoint, int order)
	{
		this.Text = text;
		this.Origin = origin;
		this.Angle = angle;
		this.Alignment2 = alignment;
		this.StartPoint = startPoint;
		this.EndPoint = endPoint;
		this.Order = order;
	}

	public override string ToString()
	{
		// Most fields are joined with one pooled separator, while the coordinates within each end
		// point use another. Numbers are written with the invariant culture so that they parse
		// back with the same culture.
		return string.Concat(new string[]
		{
			StringPool.GetString(744476140),
			this.Text,
			StringPool.GetString(744417011),
			this.Origin.X.ToString(Culture.Invariant),
			StringPool.GetString(744417011),
			this.Origin.Y.ToString(Culture.Invariant),
			StringPool.GetString(744417011),
			this.Angle.ToString(Culture.Invariant),
			StringPool.GetString(744417011),
			this.Alignment2.ToString(),
			StringPool.GetString(744417011),
			this.StartPoint.X.ToString(Culture.Invariant),
			StringPool.GetString(744358018),
			this.StartPoint.Y.ToString(Culture.Invariant),
			StringPool.GetString(744358018),
			this.StartPoint.Z.ToString(Culture.Invariant),
			StringPool.GetString(744417011),
			this.EndPoint.X.ToString(Culture.Invariant),
			StringPool.GetString(744358018),
			this.EndPoint.Y.ToString(Culture.Invariant),
			StringPool.GetString(744358018),
			this.EndPoint.Z.ToString(Culture.Invariant)
		});
	}

	public override void ApplyEntry(Point2D offset)
	{
		// Translation moves only the XY of both ends; Origin, the Z values and Angle stay
		// unchanged.
		this.StartPoint.XY += offset;
		this.EndPoint.XY += offset;
	}

	public override void ApplyScalar(double factor)
	{
		// Scaling multiplies both full end points, Origin and also Angle by the factor. For Origin
		// the factor is first rounded to float precision.
		this.StartPoint *= factor;
		this.EndPoint *= factor;
		this.Origin *= (double)((float)factor);
		this.Angle *= factor;
	}

	public override void __n54f0d3b6561265d45fcde241(double angle, Point2D center)
	{
		// Rotates only the XY of the two ends about center; Origin and Angle are left as they are.
		Point2D start = this.StartPoint.XY;
		this.StartPoint.XY = start.RotatedAround(angle, center);
		Point2D end = this.EndPoint.XY;
		this.EndPoint.XY = end.RotatedAround(angle, center);
	}

	public override void InitState(BoundingBox3 box)
	{
		// The box grows by the two end points only, not by Origin or by the extent of the text.
		box.Extend(this.StartPoint.XY);
		box.Extend(this.EndPoint.XY);
	}

	/// <summary>
	/// Adds no points or indices.
	/// </summary>
	public override void CollectEntries(ref List<Point2D> points, ref List<int> indices, BoundingBox3 box)
	{
	}

	[SpecialName]
	public override bool IsReady()
	{
		return false;
	}

	public static Annotation2 ParseAnnotation(string[] parts)
	{
		// parts[0] is not read; parts 1 to 11 hold the text, origin X and Y, the angle, the
		// alignment name and the two end points. Order is a hash of the raw strings in parts 6 to
		// 9, masked with the given constant, so identical coordinate text yields the same order.
		int order = HashUtil.oom(parts[6] + parts[7] + parts[8] + parts[9]) & 15790320;
		return new Annotation2(parts[1], new Point2D(double.Parse(parts[2], Culture.Invariant), double.Parse(parts[3], Culture.Invariant)), double.Parse(parts[4], Culture.Invariant), (Annotation2.Alignment)Enum.Parse(typeof(Annotation2.Alignment), parts[5]), new Vector32(double.Parse(parts[6], Culture.Invariant), double.Parse(parts[7], Culture.Invariant), double.Parse(parts[8], Culture.Invariant)), new Vector32(double.Parse(parts[9], Culture.Invariant), double.Parse(parts[10], Culture.Invariant), double.Parse(parts[11], Culture.Invariant)), order);
	}

	public override XElement ToElement(bool includeDepth, int indent = 5)
	{
		string indentText = XmlElementBase2.MakeIndent(indent);
		// XElement ignores null content, so the depth attribute appears only when includeDepth is
		// true. The attribute names are the same pooled keys that FromXml5 reads.
		return new XElement(StringPool.GetString(744472734), new object[]
		{
			new XAttribute(StringPool.GetString(744476128), this.Text),
			new XAttribute(StringPool.GetString(744480967), this.StartPoint.ToFormattedString(indentText)),
			new XAttribute(StringPool.GetString(744481019), this.EndPoint.ToFormattedString(indentText)),
			new XAttribute(StringPool.GetString(744390026), this.Origin.Format(indentText)),
			new XAttribute(StringPool.GetString(744475159), this.Angle.ToString(Culture.Invariant)),
			new XAttribute(StringPool.GetString(744475799), this.Alignment2.ToString()),
			includeDepth ? new XAttribute(StringPool.GetString(744474412), this.Depth.ToString()) : null
		});
	}

	internal static Annotation2 FromXml5(XElement element, int index)
	{
		// Reads the attributes that ToElement writes, except depth; index is unused and Order is
		// set to 0. A missing attribute makes Attribute return null, and reading its Value then
		// throws NullReferenceException.
		string text = element.Attribute(StringPool.GetString(744476128)).Value;
		Point2D origin = Point2D.Parse(element.Attribute(StringPool.GetString(744390026)).Value);
		return new Annotation2(text, origin, double.Parse(element.Attribute(StringPool.GetString(744475159)).Value, Culture.Invariant), (Annotation2.Alignment)Enum.Parse(typeof(Annotation2.Alignment), element.Attribute(StringPool.GetString(744475799)).Value), Vector32.Parse(element.Attribute(StringPool.GetString(744480967)).Value), Vector32.Parse(element.Attribute(StringPool.GetString(744481019)).Value), 0);
	}

	public enum Alignment
	{
		Left,
		Right,
		Center,
		Baseline
	}
}
/// <summary>
/// Describes one grid column: its data type, caption, display text, category and flags.
/// </summary>
internal sealed class GridFieldDescriptor
{
	public GridFieldDescriptor(Type dataType, string caption, ValueKind kind, bool isReadOnly = false)
	{
		this.dataType = dataType;
		// This constructor always uses FieldKind.IndexValue and leaves ConverterType null; the
		// display text is chosen from the kind.
		this.Category = FieldKind.IndexValue;
		this.IsReadOnly = isReadOnly;
		this.Caption = caption;
		switch (kind)
		{
		case ValueKind.ObjectId:
			this.SetDisplayText(StringPool.GetString(744459723));
			return;
		case ValueKind.Boolean:
			this.SetDisplayText(StringPool.GetString(744459773));
			break;
		case ValueKind.String:
			this.SetDisplayText(StringPool.GetString(744488098));
			break;
		case ValueKind.Leader:
			this.SetDisplayText(StringPool.GetString(744459457));
			break;
		case ValueKind.Arrow:
			this.SetDisplayText(StringPool.GetString(744459383));
			break;
		case ValueKind.Line:
			this.SetDisplayText(StringPool.GetString(744394260));
			break;
		case ValueKind.PositionMark:
			this.SetDisplayText(StringPool.GetString(744459493));
			break;
		case ValueKind.Text:
			// Text receives the same display text as PositionMark.
			this.SetDisplayText(StringPool.GetString(744459493));
			break;
		case ValueKind.ExtremumTag:
			this.SetDisplayText(StringPool.GetString(744470532));
			break;
		default:
			// Any other kind throws ArgumentException.
			throw new ArgumentException();
		}
	}

	public GridFieldDescriptor(Type dataType, string caption, string displayText, FieldKind category, bool isReadOnly = false, Type converterType = null)
	{
		this.dataType = dataType;
		this.SetDisplayText(displayText);
		this.Caption = caption;
		this.Category = category;
		this.IsReadOnly = isReadOnly;
		this.ConverterType = converterType;
	}

	public Type GetDataType()
	{
		return this.dataType;
	}

	public Type[] GetGenericTypes()
	{
		// Neither constructor sets IsGeneric, so it stays false until a caller sets it. When it is
		// true, the data type must have at least two generic arguments, or the indexing below
		// throws IndexOutOfRangeException.
		if(!this.IsGeneric)
			return new Type[0];

		Type keyType = this.GetDataType().GetGenericArguments()[0];
		Type valueType = this.GetDataType().GetGenericArguments()[1];
		
		return new Type[] { keyType, valueType };
	}


	public string GetDisplayText()
	{
		return this.displayText;
	}

	private void SetDisplayText(string text)
	{
		this.displayText = text;
	}

	private readonly Type dataType;

	public string Caption;

	public bool IsReadOnly;

	public bool IsGeneric;

	public bool IsVisible;

	public FieldKind Category;

	public string Description;

	public string Group;

	public Type ConverterType;

	private string displayText;
}
