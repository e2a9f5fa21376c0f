/*
 * Supports a plugin that talks to remote services and handles model geometry, with small types
 * that each stand mostly alone. CoordinateBasis checks and stores three axis vectors, and
 * ElementListKey makes a list of member arguments comparable by field types so it can serve as a
 * key. ObjectTagProvider sends each typed request through the base PostRequest. WebHttpClient runs
 * every download and post through one process-wide HttpClient, limits each request with its own
 * cancellation timeout, and turns transport failures and non-success statuses into WebException.
 * TimedRequest adds an optional timeout, error-code-to-exception mapping and retrying on top of
 * its base client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Passes the service URL from the options and the given HttpClient to the base, then builds its
/// own PluginWebApi from the same options. The field is readonly, so it is set only here.
/// </summary>
internal sealed class RemoteClient : ClientBase
{
	private readonly PluginWebApi webApi;

	public RemoteClient(HttpClient httpClient, ClientOptions options)
		: base(options.GetServiceUrl(), httpClient)
	{
		webApi = new PluginWebApi(options);
	}
}
public struct CoordinateBasis
{
	private Vector3D xAxis;

	private Vector3D yAxis;

	private Vector3D zAxis;

	/// <summary>
	/// Non-finite axes are rejected first, then a y or z axis of length at most 0.001; for example
	/// y = (0, 0.0005, 0) throws. The x axis has no length check, so a zero x passes. The setters
	/// run only after both checks succeed.
	/// </summary>
	public CoordinateBasis(Vector3D x, Vector3D y, Vector3D z)
	{
		if (!x.IsFinite() || !y.IsFinite() || !z.IsFinite())
		{
			throw new ArgumentException(string.Format(ResourceStrings.LookupString(-337364119), x, y, z));
		}
		if (z.Length() <= 0.001 || y.Length() <= 0.001)
		{
			throw new ArgumentException(string.Format(ResourceStrings.LookupString(-337364074), y, z));
		}
		SetXAxis(x);
		SetYAxis(y);
		SetZAxis(z);
	}

	public Vector3D GetXAxis()
	{
		return xAxis;
	}

	private void SetXAxis(Vector3D value)
	{
		xAxis = value;
	}

	public Vector3D GetYAxis()
	{
		return yAxis;
	}

	private void SetYAxis(Vector3D value)
	{
		yAxis = value;
	}

	public Vector3D GetZAxis()
	{
		return zAxis;
	}

	private void SetZAxis(Vector3D value)
	{
		zAxis = value;
	}

	public static CoordinateBasis Identity()
	{
		return new CoordinateBasis(new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 1.0, 0.0), new Vector3D(0.0, 0.0, 1.0));
	}

	/// <summary>
	/// Checks finiteness only, not the length rule the constructor applies.
	/// </summary>
	public bool IsValid()
	{
		if (GetXAxis().IsFinite() && GetYAxis().IsFinite())
		{
			return GetZAxis().IsFinite();
		}
		return false;
	}

	public override string ToString()
	{
		return string.Format(ResourceStrings.LookupString(-337364020), GetXAxis(), GetYAxis(), GetZAxis());
	}
}
/// <summary>
/// Two keys are equal when their lists have the same count and the same field type at each
/// position; the argument values themselves are ignored.
/// </summary>
[IsReadOnly]
internal struct ElementListKey : IEquatable<ElementListKey>
{
	public readonly List<MemberArgument> Elements;

	public ElementListKey(List<MemberArgument> elements)
	{
		Elements = elements;
	}

	public bool Equals(ElementListKey other)
	{
		if (Elements.Count != other.Elements.Count)
		{
			return false;
		}
		for (int i = 0; i < Elements.Count; i++)
		{
			if (Elements[i].ValueType.GetFieldType() != other.Elements[i].ValueType.GetFieldType())
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A boxed key of another type, or null, compares unequal.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is ElementListKey)
		{
			ElementListKey other = (ElementListKey)obj;
			return Equals(other);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Uses only field types in order, so it agrees with Equals. An empty list hashes to 487;
		// one element whose type hash is h gives 487*31 + h = 15097 + h, wrapping on overflow in
		// the default unchecked context.
		return Elements.Aggregate(487, (int sum, MemberArgument item) => sum * 31 + item.ValueType.GetFieldType().GetHashCode());
	}
}
/// <summary>
/// Data holder for a file id and hash; GetFileReference below returns this type.
/// </summary>
internal sealed class FileReference : FileRequestBase
{
	private string fileId;

	private string hash;

	public string FileId
	{
		get
		{
			return fileId;
		}
		set
		{
			fileId = value;
		}
	}

	public string Hash
	{
		get
		{
			return hash;
		}
		set
		{
			hash = value;
		}
	}
}
internal sealed class ObjectTagProvider : ApiClientBase, IModelImporter
{
	public ObjectTagProvider(string baseUrl, string projectKey, string apiKey, ModelSourceApplication cacheType, Dictionary<Type, TimeSpan> customTimeouts)
		: base(baseUrl, projectKey, apiKey, cacheType, customTimeouts)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetEndpointPath()
	{
		return ResourceStrings.LookupString(-337264770);
	}

	// Each call posts its request to the endpoint under the call's own name and reads the typed answer.
	public UserGroupContainer GetUserGroups(ProjectEntry entry)
	{
		return PostRequest(entry, nameof(GetUserGroups));
	}

	public UserDisciplineProvider GetDisciplines(ProjectRequest2 request)
	{
		return PostRequest(request, nameof(GetDisciplines));
	}

	public ImportFileRecordResult ImportFileRecord(ProjectFileRecord record)
	{
		return PostRequest(record, nameof(ImportFileRecord));
	}

	public ExistingFileRequest GetExistingFile(ProjectFile file)
	{
		return PostRequest(file, nameof(GetExistingFile));
	}

	public FileResponseBatch GetFileResponses(ProjectRequest request)
	{
		return PostRequest(request, nameof(GetFileResponses));
	}

	public FileReference GetFileReference(ProjectFileRequest2 request)
	{
		return PostRequest(request, nameof(GetFileReference));
	}

	public ResponseType GetDownloadInfo(ProjectFileRequest request)
	{
		return PostRequest(request, nameof(GetDownloadInfo));
	}
}
internal static class ViewLevelExtensions
{
	/// <summary>
	/// A null level maps to a null style. The other fields are copied across, and UserType passes
	/// through LevelTypeExtensions.ToLevelCode before it becomes the layer.
	/// </summary>
	public static DrawingStyle ToDrawingStyle(this BuildingApiClient.ViewLevel level)
	{
		if (level == null)
		{
			return null;
		}
		DrawingStyle style = new DrawingStyle
		{
			Name = level.Name
		};
		style.SetDescription(level.ExternalID);
		style.SetScale(level.Elevation);
		style.SetLabel(level.DefaultDrawingName);
		style.SetCode(level.DefaultDrawingExternalID);
		style.SetLayer(LevelTypeExtensions.ToLevelCode(level.UserType));
		return style;
	}
}
/// <summary>
/// GetEntries hands back the same list instance as GetItems, and HasItems reports the active flag,
/// not whether that list has contents.
/// </summary>
public sealed class DrawingSet : IPluginContext
{
	private bool isActive;

	private List<IProjectEntry> items;

	private List<ProjectRecord> markers;

	public bool GetIsActive()
	{
		return isActive;
	}

	public void SetIsActive(bool value)
	{
		isActive = value;
	}

	public List<IProjectEntry> GetItems()
	{
		return items;
	}

	public void SetItems(List<IProjectEntry> value)
	{
		items = value;
	}

	public List<ProjectRecord> GetMarkers()
	{
		return markers;
	}

	public void SetMarkers(List<ProjectRecord> value)
	{
		markers = value;
	}

	public List<IProjectEntry> GetEntries()
	{
		return GetItems();
	}

	/// <summary>
	/// Takes the first entry whose context, cast to long, equals the id and reads its count as a
	/// Row; no match gives -1. A matching entry that is not a Row throws InvalidCastException.
	/// </summary>
	public int GetCount(LongId id)
	{
		return ((Row)(object)GetItems().FirstOrDefault((IProjectEntry entry) => (long)entry.GetContext() == (long)id))?.GetCount() ?? (-1);
	}

	public bool HasItems()
	{
		return GetIsActive();
	}

	/// <summary>
	/// Builds a new list on each call; a marker that does not implement IProjectSelection throws
	/// during the cast.
	/// </summary>
	public List<IProjectSelection> GetServices()
	{
		return GetMarkers().Cast<IProjectSelection>().ToList();
	}
}
internal sealed class WebHttpClient
{
	/// <summary>
	/// A single HttpClient for all instances, created by the first constructor call with an
	/// infinite timeout, so the per-request limit comes only from the token in SendRequest.
	/// </summary>
	private static HttpClient sharedClient;

	/// <summary>
	/// Defaults to 100 seconds; SendRequest reads it on each call, so a change affects later
	/// requests.
	/// </summary>
	private TimeSpan timeout = TimeSpan.FromSeconds(100.0);

	private System.Text.Encoding encoding = System.Text.Encoding.UTF8;

	public WebHttpClient()
	{
		if (sharedClient == null)
		{
			sharedClient = new HttpClient(new HttpClientHandler());
			sharedClient.Timeout = Timeout.InfiniteTimeSpan;
		}
	}

	public TimeSpan GetTimeout()
	{
		return timeout;
	}

	public void SetTimeout(TimeSpan value)
	{
		timeout = value;
	}

	public System.Text.Encoding GetEncoding()
	{
		return encoding;
	}

	public void SetEncoding(System.Text.Encoding value)
	{
		encoding = value;
	}

	public HttpResponseMessage SendRequest(HttpRequestMessage request)
	{
		// With ResponseHeadersRead the call returns once headers arrive, so the token bounds the
		// wait for headers but not the later reading of the body stream.
		CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(GetTimeout());
		try
		{
			return sharedClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false).GetAwaiter().GetResult();
		}
		catch (HttpRequestException ex)
		{
			throw new WebException(ResourceStrings.LookupString(-337292494), ex);
		}
		catch (TaskCanceledException ex)
		{
			throw new WebException(ResourceStrings.LookupString(-337292532), ex);
		}
	}

	public HttpResponseMessage SendEnsuringSuccess(HttpRequestMessage request)
	{
		HttpResponseMessage httpResponseMessage = SendRequest(request);
		if (!httpResponseMessage.IsSuccessStatusCode)
		{
			// Appending the status code adds its enum name, so a 404 ends the message with
			// "NotFound".
			throw new WebException(ResourceStrings.LookupString(-337292432) + httpResponseMessage.StatusCode);
		}
		return httpResponseMessage;
	}

	public void DownloadFile(string address, string filePath)
	{
		DownloadFile(new Uri(address), filePath);
	}

	public void DownloadFile(Uri address, string filePath)
	{
		// File.Create truncates or creates the file before the request is sent, so a failed
		// download leaves an empty or partial file at filePath.
		using (Stream destination = System.IO.File.Create(filePath))
		{
			SendEnsuringSuccess(new HttpRequestMessage(HttpMethod.Get, address)).Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext: false)
				.GetAwaiter()
				.GetResult()
				.CopyTo(destination);
		}
	}

	public string DownloadString(string address)
	{
		// The body is decoded with GetEncoding, UTF-8 by default, not with any charset the
		// response declares.
		return new System.IO.StreamReader(SendEnsuringSuccess(new HttpRequestMessage(HttpMethod.Get, address)).Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext: false)
			.GetAwaiter()
			.GetResult(), GetEncoding()).ReadToEnd();
	}

	public byte[] DownloadBytes(string address)
	{
		HttpResponseMessage httpResponseMessage = SendEnsuringSuccess(new HttpRequestMessage(HttpMethod.Get, address));
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			httpResponseMessage.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext: false)
				.GetAwaiter()
				.GetResult()
				.CopyTo(memoryStream);
			return memoryStream.ToArray();
		}
	}

	public string PostString(string address, string content)
	{
		HttpRequestMessage httpRequestMessage = new HttpRequestMessage();
		httpRequestMessage.Method = HttpMethod.Post;
		httpRequestMessage.RequestUri = new Uri(address);
		// The same encoding is used for the request body and for decoding the reply.
		httpRequestMessage.Content = new StringContent(content, GetEncoding());
		return new System.IO.StreamReader(SendEnsuringSuccess(httpRequestMessage).Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext: false)
			.GetAwaiter()
			.GetResult(), GetEncoding()).ReadToEnd();
	}
}
internal sealed class TimedRequest : FmApiClient
{
	public TimedRequest(RequestInfo info, string address, TimeSpan? timeout = null)
		: base(info, address)
	{
		// Only a positive timeout is applied: 30 seconds sets 30000 ms. Null or zero keeps the
		// base default.
		if (timeout.HasValue && timeout.Value.TotalMinutes > 0.0)
		{
			TimeoutMilliseconds = (int)timeout.Value.TotalMilliseconds;
		}
	}

	/// <summary>
	/// Three error codes each throw their own exception type; any other code returns false and
	/// leaves handling to the caller.
	/// </summary>
	public override bool HandleStatus(string errorCode, string message, System.Xml.Linq.XElement response, string details, string origin, string extra)
	{
		if (errorCode == ResourceStrings.LookupString(-337369119))
		{
			throw new AuthenticationException(message, response, details);
		}
		if (errorCode == ResourceStrings.LookupString(-337369147))
		{
			throw new PreconditionException(message, response, details);
		}
		if (errorCode == ResourceStrings.LookupString(-337369552))
		{
			throw new ExportException2(message, response, details);
		}
		return false;
	}

	protected override System.Xml.Linq.XElement ExecuteRequest(RemoteXmlClient.RequestDescriptor request)
	{
		// The base call is wrapped in a lambda so Retry can run it again; each run executes
		// base.ExecuteRequest with the same descriptor.
		return ExceptionFilters.Retry(() => base.ExecuteRequest(request), 2);
	}
}
/// <summary>
/// The event add and remove methods store nothing, so handlers are never called. ShowLogin and
/// CloseLogin only log an error, and ShowLogin and GetCredentials return null.
/// </summary>
internal sealed class PlaceholderService : ILoginDialog
{
	[System.Runtime.CompilerServices.SpecialName]
	public void AddLoginHandler(EventHandler<MessageEventArgs> handler)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void RemoveLoginHandler(EventHandler<MessageEventArgs> handler)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void AddResultHandler(EventHandler<bool> handler)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void RemoveResultHandler(EventHandler<bool> handler)
	{
	}

	public MessageEventArgs ShowLogin(string title, Func<string, string> translate, IntPtr owner, string address, Func<string, string> filter)
	{
		Logger.LogError(ResourceStrings.LookupString(-337376200), null);
		return null;
	}

	public void CloseLogin()
	{
		Logger.LogError(ResourceStrings.LookupString(-337376152), null);
	}

	public NetworkCredential GetCredentials()
	{
		return null;
	}
}
internal struct PackedFlags
{
	internal int packedValue;

	/// <summary>
	/// Static readonly rather than const, so the value is read from the field at run time.
	/// </summary>
	public static readonly int PayloadMask = 268435455;
}
