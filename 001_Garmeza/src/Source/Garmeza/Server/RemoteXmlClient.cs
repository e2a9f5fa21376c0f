/*
 * Builds XML requests for a remote service, sends them over HTTP, and turns each XML reply into a
 * result or an exception. A request's element is wrapped in a root carrying version and revision
 * attributes. It goes to a URL made from the base address, the optional resource path, the element
 * name and an optional suffix. Byte arrays of 32 bytes or more are moved out of the XML into
 * multipart attachments. There are three call styles: blocking (ExecuteRequest), callbacks
 * (BeginExecute, which counts pending operations and raises Drained when the count returns to
 * zero) and tasks (FetchXmlAsync). Each style reads the reply's status attribute; a non-success
 * status goes first to HandleStatus, may be retried once, and otherwise becomes
 * ValidationException2.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;

internal abstract partial class RemoteXmlClient
{
    /// <summary>
    /// Seeds every URL built by GetRequestUrl; set only through the constructor or SetBaseAddress.
    /// </summary>
    private string baseAddress;
    /// <summary>
    /// Optional URL segment placed between the base address and the element name; when null, both
    /// the segment and its slash are left out.
    /// </summary>
    private string resourcePath;
    /// <summary>
    /// Static, so one value is shared by every client; each constructor call overwrites it, and
    /// only ExecuteCore reads it to choose HttpClient over HttpWebRequest.
    /// </summary>
    private static bool httpClientEnabled;
    /// <summary>
    /// Raised from EndOperation when the last pending callback operation finishes; after it fires
    /// the client accepts no further BeginExecute calls.
    /// </summary>
    public EventHandler Drained;
    /// <summary>
    /// Number of callback operations in flight; -1 marks a client that has drained, and
    /// BeginOperation then refuses new work.
    /// </summary>
    private int pendingOperations;
    /// <summary>
    /// Parsed once in the static constructor and shared by every HttpRequestMessage, for the XML
    /// part and for attachment parts.
    /// </summary>
    private static readonly MediaTypeHeaderValue xmlContentType;
    private static readonly MediaTypeHeaderValue attachmentContentType;
    /// <summary>
    /// Runs once per process, before first use of the class; the proxy credential change below
    /// affects every WebRequest in the process, not just this client.
    /// </summary>
    static RemoteXmlClient()
    {
        xmlContentType = MediaTypeHeaderValue.Parse(ResourceStrings.LookupString(-337284009));
        attachmentContentType = MediaTypeHeaderValue.Parse(ResourceStrings.LookupString(-337283907));

        WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
    }
    /// <summary>
    /// Copied onto each HttpWebRequest when it is created, so changing it later does not affect
    /// requests already built; the HttpClient paths do not use it.
    /// </summary>
    protected int TimeoutMilliseconds = 60000;
    /// <summary>
    /// Converter used to turn a response element into a typed value in
    /// FetchDeserializedAsync&lt;T&gt; and TypedCallbackHolder.
    /// </summary>
    protected XElementSerializer Deserializer = new SerializationValueConverter();

    /// <summary>
    /// Null arguments leave the matching field unset; the HttpClient flag is always written, so a
    /// client built with the default false turns HttpClient off for all clients.
    /// </summary>
    protected RemoteXmlClient(string? baseAddress, string? resourcePath, bool useHttpClient = false)
    {
        if (baseAddress != null)
        {
            SetBaseAddress(baseAddress);
        }

        if (resourcePath != null)
        {
            SetResourcePath(resourcePath);
        }

        SetHttpClientEnabled(useHttpClient);
    }

    /// <summary>
    /// Most specific of three overloads; each drops arguments and calls the next, and the last
    /// returns false. A true result from any override marks the status as handled: the blocking and
    /// task paths then return the response, and the callback path calls neither callback.
    /// </summary>
    public virtual bool HandleStatus(string status, string message, XElement element, string requestUrl, string? keyName, string? keyValue)
    {
        return HandleStatus(status, message, element, requestUrl);
    }

    public virtual bool HandleStatus(string status, string message, XElement element, string requestUrl)
    {
        return HandleStatus(status, message);
    }
    public virtual bool HandleStatus(string status, string message)
    {
        return false;
    }

    public string GetBaseAddress()
    {
        return baseAddress;
    }

    protected void SetBaseAddress(string address)
    {
        baseAddress = address;
    }

    public string GetResourcePath()
    {
        return resourcePath;
    }

    protected void SetResourcePath(string path)
    {
        resourcePath = path;
    }

    public static bool IsHttpClientEnabled()
    {
        return httpClientEnabled;
    }

    public static void SetHttpClientEnabled(bool enabled)
    {
        httpClientEnabled = enabled;
    }

    /// <summary>
    /// Called before the single retry in the blocking and callback paths. The base throws, so a
    /// subclass that can receive the retry status must override it. In ExecuteCore the throw
    /// reaches the caller; in the callback path it goes to OnError.
    /// </summary>
    protected virtual void PrepareRetry()
    {
        throw new NotImplementedException(ResourceStrings.LookupString(-337283940));
    }

    /// <summary>
    /// Throws once the count is -1 (after Drained fired); otherwise adds one atomically. The check
    /// and the increment are separate steps.
    /// </summary>
    protected void BeginOperation()
    {
        if (pendingOperations < 0)
        {
            throw new Exception(ResourceStrings.LookupString(-337283897));
        }

        Interlocked.Increment(ref pendingOperations);
    }

    /// <summary>
    /// Removes one pending operation. Example: two BeginExecute calls take the count to 2; the
    /// second completion brings it to 0. If Drained has subscribers, the count is parked at -1 and
    /// the event fires. With no subscribers it stays at 0, so new operations may still start.
    /// Calling this at 0 or -1 throws; exceptions from Drained handlers are swallowed.
    /// </summary>
    protected void EndOperation()
    {
        if (pendingOperations <= 0)
        {
            throw new InvalidOperationException(ResourceStrings.LookupString(-337283214) + pendingOperations.ToString() + ResourceStrings.LookupString(-337283244));
        }

        try
        {
            Interlocked.Decrement(ref pendingOperations);
            if (pendingOperations == 0 && Drained != null)
            {
                pendingOperations = -1;
                Drained(this, new EventArgs());
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Serializes once, then picks the multipart overload only when serialization filled the
    /// attachment dictionary. The returned request already has its body written and its stream
    /// closed.
    /// </summary>
    protected HttpWebRequest CreateRequest(RequestDescriptor request)
    {
        KeyValuePair<string, string> serialized = SerializeRequest(request);
        if (request.GetAttachments().Count > 0)
        {
            return CreateRequest(serialized.Key, serialized.Value, request.GetAttachments());
        }

        return CreateRequest(serialized.Key, serialized.Value);
    }

    /// <summary>
    /// The using block closes the request stream before returning, so the caller can go straight to
    /// GetResponse.
    /// </summary>
    protected virtual HttpWebRequest CreateRequest(string url, string body)
    {
        HttpWebRequest webRequest = CreateWebRequest(url);
        using (Stream stream = webRequest.GetRequestStream())
        {
            WriteBody(stream, body);
        }

        return webRequest;
    }

    /// <summary>
    /// One boundary value is used both in the Content-Type header and in every separator of the
    /// body, so the two always match.
    /// </summary>
    protected virtual HttpWebRequest CreateRequest(string url, string body, Dictionary<string, byte[]> attachments)
    {
        string boundary = CreateBoundary();
        HttpWebRequest webRequest = CreateWebRequest(url, boundary);
        using (Stream stream = webRequest.GetRequestStream())
        {
            WriteBody(stream, body, attachments, boundary);
        }

        return webRequest;
    }

    /// <summary>
    /// Callback version of CreateRequest; onSuccess receives the request after its body is written,
    /// and any failure while getting or writing the stream goes to onError.
    /// </summary>
    protected void BeginCreateRequest(RequestDescriptor request, Action<HttpWebRequest> onSuccess, Action<Exception> onError)
    {
        KeyValuePair<string, string> serialized = SerializeRequest(request);
        if (request.GetAttachments().Count > 0)
        {
            BeginCreateRequest(serialized.Key, serialized.Value, request.GetAttachments(), onSuccess, onError);
            return;
        }

        BeginCreateRequest(serialized.Key, serialized.Value, onSuccess, onError);
    }

    /// <summary>
    /// BeginGetRequestStream is given no state object, so everything the completion needs travels
    /// in StreamWriteState through its bound method.
    /// </summary>
    protected virtual void BeginCreateRequest(string url, string body, Action<HttpWebRequest> onSuccess, Action<Exception> onError)
    {
        StreamWriteState state = new StreamWriteState();
        state.Owner = this;
        state.Body = body;
        state.OnSuccess = onSuccess;
        state.OnError = onError;
        state.Request = CreateWebRequest(url);
        state.Request.BeginGetRequestStream(state.OnRequestStreamReady, null);
    }

    /// <summary>
    /// The serialized XML is stored in the state's ResourcePath field, which
    /// MultipartWriteState.OnRequestStreamReady writes as the first part.
    /// </summary>
    protected virtual void BeginCreateRequest(string url, string body, Dictionary<string, byte[]> attachments, Action<HttpWebRequest> onSuccess, Action<Exception> onError)
    {
        MultipartWriteState state = new MultipartWriteState();
        state.Owner = this;
        state.ResourcePath = body;
        state.Attachments = attachments;
        state.OnSuccess = onSuccess;
        state.OnError = onError;
        state.Boundary = CreateBoundary();
        state.Request = CreateWebRequest(url, state.Boundary);
        state.Request.BeginGetRequestStream(state.OnRequestStreamReady, null);
    }

    /// <summary>
    /// Root element gets the version attribute, the request element as its child, then the revision
    /// attribute. It is saved without indentation through a writer that reports UTF-8, so the XML
    /// declaration matches the UTF-8 bytes WriteBody sends. Key is the URL, Value is the body.
    /// </summary>
    private KeyValuePair<string, string> SerializeRequest(RequestDescriptor request)
    {
        XDocument document = new XDocument(new XElement(ResourceStrings.LookupString(-337337760)));
        document.Root.SetAttributeValue(ResourceStrings.LookupString(-337370999), request.Version.ToString());
        document.Root.Add(request.Element);
        document.Root.SetAttributeValue(ResourceStrings.LookupString(-337283137), request.Revision.ToString());

        XmlStringWriter writer = new XmlStringWriter();
        document.Save(writer, SaveOptions.DisableFormatting);
        string body = writer.ToString();

        KeyValuePair<string, string> serialized = new KeyValuePair<string, string>(GetRequestUrl(request), body);

        return serialized;
    }

    private string GetRequestUrl(RequestDescriptor request)
    {
        StringBuilder url = new StringBuilder(GetBaseAddress());
        if (GetResourcePath() != null)
        {
            url.Append('/');
            url.Append(GetResourcePath());
        }

        url.Append('/');
        url.Append(request.Element.Name);
        if (!string.IsNullOrWhiteSpace(request.GetPathSuffix()))
        {
            url.Append('/');
            url.Append(request.GetPathSuffix());
        }

        return url.ToString();
    }

    /// <summary>
    /// Method and content type come from lookups; the content type uses the same lookup the static
    /// constructor parses into xmlContentType, so both transports declare the same type.
    /// </summary>
    private HttpWebRequest CreateWebRequest(string url)
    {
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));

        webRequest.Timeout = TimeoutMilliseconds;
        webRequest.Method = ResourceStrings.LookupString(-337301027);
        webRequest.ContentType = ResourceStrings.LookupString(-337284009);
        return webRequest;
    }

    /// <summary>
    /// Content type is a looked-up prefix followed directly by the boundary, which WriteBody must
    /// repeat exactly.
    /// </summary>
    private HttpWebRequest CreateWebRequest(string url, string boundary)
    {
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));

        webRequest.Timeout = TimeoutMilliseconds;
        webRequest.Method = ResourceStrings.LookupString(-337301027);
        webRequest.ContentType = ResourceStrings.LookupString(-337283150) + boundary;

        return webRequest;
    }

    /// <summary>
    /// Encoding.GetBytes adds no byte-order mark, so the stream receives only the encoded body.
    /// </summary>
    private void WriteBody(Stream stream, string body)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        stream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// First part: the boundary, the XML part name (the same lookup CreateHttpRequestMessage uses)
    /// and the body, all formatted into one header string. Then, for each attachment: separator, a
    /// header naming it by its key twice, the raw bytes and a line break. The terminator comes
    /// last. Parts follow the dictionary's enumeration order; text parts are UTF-8, framing is
    /// ASCII.
    /// </summary>
    private void WriteBody(Stream stream, string body, Dictionary<string, byte[]> attachments, string boundary)
    {
        string header = string.Format(ResourceStrings.LookupString(-337283185) + boundary + ResourceStrings.LookupString(-337283200), ResourceStrings.LookupString(-337283131), body);
        byte[] headerBytes = Encoding.UTF8.GetBytes(header);
        stream.Write(headerBytes, 0, headerBytes.Length);

        byte[] separator = Encoding.ASCII.GetBytes(ResourceStrings.LookupString(-337283185) + boundary + ResourceStrings.LookupString(-337322559));
        byte[] terminator = Encoding.ASCII.GetBytes(ResourceStrings.LookupString(-337283185) + boundary + ResourceStrings.LookupString(-337283185));
        byte[] lineBreak = Encoding.ASCII.GetBytes(ResourceStrings.LookupString(-337322559));
        string partHeaderFormat = ResourceStrings.LookupString(-337283521);
        foreach (KeyValuePair<string, byte[]> attachment in attachments)
        {
            stream.Write(separator, 0, separator.Length);

            string partHeader = string.Format(partHeaderFormat, attachment.Key, attachment.Key);
            byte[] partHeaderBytes = Encoding.UTF8.GetBytes(partHeader);
            stream.Write(partHeaderBytes, 0, partHeaderBytes.Length);

            stream.Write(attachment.Value, 0, attachment.Value.Length);
            stream.Write(lineBreak, 0, lineBreak.Length);
        }

        stream.Write(terminator, 0, terminator.Length);
    }

    /// <summary>
    /// Boundary is a looked-up prefix plus the hash code of a fresh Guid formatted with a looked-up
    /// format string, so it changes on each call.
    /// </summary>
    private string CreateBoundary()
    {
        int hash;
        string prefix = ResourceStrings.LookupString(-337283508);
        hash = Guid.NewGuid().GetHashCode();
        return prefix + hash.ToString(ResourceStrings.LookupString(-337334290));
    }

    /// <summary>
    /// Blocking entry point; passes true so a retry-status reply may be retried once.
    /// </summary>
    protected virtual XElement? ExecuteRequest(RequestDescriptor request)
    {
        return ExecuteCore(request, true);
    }

    /// <summary>
    /// Sends the request, maps transport failures to exceptions, then checks the status attribute.
    /// Recursion with allowRetry false limits the call to two attempts.
    /// </summary>
    private XElement ExecuteCore(RequestDescriptor request, bool allowRetry)
    {
        XElement response = null;
        try
        {
            HttpWebRequest? webRequest = CreateRequest(request);
            // The static flag chooses HttpClient; the HttpClient branch builds its own message by
            // serializing the request again.
            if (IsHttpClientEnabled())
            {
                HttpRequestMessage message = CreateHttpRequestMessage(request);

                WebHttpClient client = new WebHttpClient();
                // GetAwaiter().GetResult() blocks until the stream is ready and rethrows a failure
                // as itself, not wrapped in AggregateException, so the catch below sees the real
                // type.
                Stream stream = client.SendEnsuringSuccess(message).Content.ReadAsStreamAsync().GetAwaiter().GetResult();
                response = XElementSerializer.Load(stream);
            }
            else
            {
                using (WebResponse? webResponse = webRequest.GetResponse())
                {
                    using (Stream? stream = webResponse.GetResponseStream())
                    {
                        response = XElementSerializer.Load(stream);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Timeouts and failed connections become ClientException; every other failure becomes
            // OperationCanceled. For a WebException, the looked-up text and its Status are
            // appended to the message. Both carry the request URL.
            WebException? webException = ex as WebException;
            string requestUrl = GetRequestUrl(request);
            if (ex is TimeoutException || (webException != null && (webException.Status == WebExceptionStatus.Timeout || webException.Status == WebExceptionStatus.ConnectFailure)))
            {
                throw new ClientException(ex.Message, ex, requestUrl);
            }

            string message = ex.Message;
            string? details = ((webException != null) ? (ResourceStrings.LookupString(-337283976) + webException.Status.ToString()) : string.Empty);
            throw new OperationCanceled(message + details, ex, requestUrl);
        }

        // These dereferences sit outside the try; a reply without a status or message attribute
        // throws NullReferenceException, which the mapping above does not catch.
        string status = response.Attribute(ResourceStrings.LookupString(-337284055))!.Value;
        string statusMessage = response.Attribute(ResourceStrings.LookupString(-337288132))!.Value;
        // Any status other than the looked-up success value goes to HandleStatus first. If it is
        // unhandled, the looked-up retry status with retry still allowed runs PrepareRetry and one
        // more attempt; anything else throws ValidationException2 with the key name and value read
        // from the reply.
        if (status != ResourceStrings.LookupString(-337284066))
        {
            string failedUrl = GetRequestUrl(request);
            (string?, string?) tuple = ReadErrorKey(response);
            string? keyName = tuple.Item1;
            string? keyValue = tuple.Item2;
            if (!HandleStatus(status, statusMessage, request.Element, failedUrl, keyName, keyValue))
            {
                if (status == ResourceStrings.LookupString(-337284084) && allowRetry)
                {
                    PrepareRetry();
                    XElement? retried = ExecuteCore(request, false);
                    return retried;
                }

                throw new ValidationException2(status, statusMessage, request.Element, failedUrl, keyName, keyValue);
            }
        }

        return response;
    }

    /// <summary>
    /// Attributes come in name/value pairs; a trailing unpaired item is ignored. Example:
    /// {"a","1","b"} runs the loop once (0 &lt; 2, then 2 &lt; 2 fails) and adds only a="1".
    /// Revision is fixed at 1.
    /// </summary>
    protected XElement? ExecuteCommand(int version, string name, string[] attributes)
    {
        RequestDescriptor request = new RequestDescriptor(name, version, 1);
        for (int index = 0; index < attributes.Length - 1; index += 2)
        {
            request.AddAttribute(attributes[index], attributes[index + 1]);
        }

        return ExecuteRequest(request);
    }

    /// <summary>
    /// Takes a pending-operation slot before starting; the retry inside ResponseReadState reuses
    /// this slot instead of taking a new one, so one BeginExecute is matched by one EndOperation.
    /// </summary>
    protected void BeginExecute(RequestDescriptor request, Action<Exception, XElement> onError, Action<XElement> onSuccess)
    {
        BeginOperation();
        ExecuteWithCallbacks(request, onError, onSuccess, true);
    }

    /// <summary>
    /// Flow: BeginCreateRequest writes the body, then ResponseRequestContext.BeginResponse starts
    /// the response, then ResponseReadState.OnResponseReceived parses, checks the status and calls
    /// a callback. A failure raised synchronously while starting is reported here as
    /// ClientException with no URL. Exceptions thrown by OnError are swallowed, and the finally
    /// releases the slot taken by BeginExecute.
    /// </summary>
    protected void ExecuteWithCallbacks(RequestDescriptor request, Action<Exception, XElement> onError, Action<XElement> onSuccess, bool retryEnabled)
    {
        FetchContext context = new FetchContext();
        context.Owner = this;
        context.Element = request;
        context.RetryEnabled = retryEnabled;
        context.OnError = onError;
        context.OnSuccess = onSuccess;
        try
        {
            ResponseRequestContext responseContext = new ResponseRequestContext();
            responseContext.Context = context;
            responseContext.Result = null;
            BeginCreateRequest(responseContext.Context.Element, responseContext.BeginResponse, responseContext.Context.HandleRequestError);
        }
        catch (Exception ex)
        {
            try
            {
                try
                {
                    if (context.OnError != null)
                    {
                        context.OnError(new ClientException(ex.Message, ex, null), context.Element.Element);
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                EndOperation();
            }
        }
    }

    /// <summary>
    /// Task-path counterpart of PrepareRetry, awaited before the single retry in FetchXmlCoreAsync;
    /// the base throws, so the retry status needs an override.
    /// </summary>
    protected virtual Task WaitBeforeRetryAsync()
    {
        throw new NotImplementedException(ResourceStrings.LookupString(-337283393));
    }

    /// <summary>
    /// Task version of CreateRequest with the same choice between plain and multipart bodies.
    /// </summary>
    protected async Task<HttpWebRequest> CreateRequestAsync(RequestDescriptor request)
    {
        KeyValuePair<string, string> serialized = SerializeRequest(request);
        if (request.GetAttachments().Count > 0)
        {
            return await CreateRequestAsync(serialized.Key, serialized.Value, request.GetAttachments());
        }

        return await CreateRequestAsync(serialized.Key, serialized.Value);
    }

    /// <summary>
    /// Only getting the stream is awaited; the body is then written synchronously and the stream
    /// closed before the request is returned.
    /// </summary>
    protected virtual async Task<HttpWebRequest> CreateRequestAsync(string url, string body)
    {
        HttpWebRequest webRequest = CreateWebRequest(url);
        using (Stream stream = await webRequest.GetRequestStreamAsync())
        {
            WriteBody(stream, body);
        }

        return webRequest;
    }

    /// <summary>
    /// Same boundary handling as the blocking multipart overload, with the stream obtained
    /// asynchronously.
    /// </summary>
    protected virtual async Task<HttpWebRequest> CreateRequestAsync(string url, string body, Dictionary<string, byte[]> attachments)
    {
        string boundary = CreateBoundary();
        HttpWebRequest webRequest = CreateWebRequest(url, boundary);
        using (Stream stream = await webRequest.GetRequestStreamAsync())
        {
            WriteBody(stream, body, attachments, boundary);
        }

        return webRequest;
    }

    /// <summary>
    /// HttpClient form of the same request: the XML goes as StringContent with its content type
    /// replaced by xmlContentType. When attachments exist, the XML becomes a named part of
    /// multipart form data, and each attachment is added with its key as both name and file name.
    /// </summary>
    private HttpRequestMessage CreateHttpRequestMessage(RequestDescriptor request)
    {
        KeyValuePair<string, string> serialized = SerializeRequest(request);

        HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, serialized.Key);
        StringContent xmlContent = new StringContent(serialized.Value);
        xmlContent.Headers.ContentType = xmlContentType;
        if (request.GetAttachments().Count <= 0)
        {
            message.Content = xmlContent;
        }
        else
        {
            MultipartFormDataContent multipart = new MultipartFormDataContent();
            multipart.Add(xmlContent, ResourceStrings.LookupString(-337283131));
            foreach (KeyValuePair<string, byte[]> attachment in request.GetAttachments())
            {
                ByteArrayContent attachmentContent = new ByteArrayContent(attachment.Value);
                attachmentContent.Headers.ContentType = attachmentContentType;

                multipart.Add(attachmentContent, attachment.Key, attachment.Key);
            }

            message.Content = multipart;
        }

        return message;
    }

    /// <summary>
    /// Uses the caller's HttpClient and never retries. The body is parsed whatever the HTTP status
    /// code, so a non-XML error body fails in the parse and is mapped like any other error.
    /// </summary>
    protected async Task<XElement?> FetchXmlAsync(HttpClient client, RequestDescriptor request)
    {
        XElement? response;
        try
        {
            HttpRequestMessage message = CreateHttpRequestMessage(request);
            using (HttpResponseMessage httpResponse = await client.SendAsync(message))
            {
                using (Stream stream = await httpResponse.Content.ReadAsStreamAsync())
                {
                    response = XElementSerializer.Load(stream);
                }
            }
        }
        catch (Exception ex)
        {
            // GetBaseException reaches the innermost exception. A cancellation becomes
            // ClientException. Socket errors showing the network or host is down, unreachable or
            // refusing become ClientException; other socket errors and everything else become
            // OperationCanceled. None carry a URL.
            Exception baseException = ex.GetBaseException();
            if (baseException is TaskCanceledException canceled)
            {
                throw new ClientException(canceled.GetBaseException().Message, canceled, null);
            }

            if (baseException is SocketException socketException)
            {
                SocketError errorCode = socketException.SocketErrorCode;
                if (errorCode == SocketError.NetworkDown || errorCode == SocketError.NetworkUnreachable || errorCode == SocketError.ConnectionRefused || errorCode == SocketError.HostDown || errorCode == SocketError.HostUnreachable)
                {
                    throw new ClientException(socketException.Message, socketException, null);
                }

                throw new OperationCanceled(socketException.Message, socketException, null);
            }

            throw new OperationCanceled(ex.Message, ex, null);
        }

        // No null-forgiving check here: a missing status or message attribute throws
        // NullReferenceException. Unhandled non-success statuses always throw, because this
        // overload has no retry.
        string status = response.Attribute(ResourceStrings.LookupString(-337284055)).Value;
        if (status != ResourceStrings.LookupString(-337284066))
        {
            string message = response.Attribute(ResourceStrings.LookupString(-337288132)).Value;
            string requestUrl = GetRequestUrl(request);
            (string?, string?) tuple = ReadErrorKey(response);
            var (keyName, keyValue) = tuple;
            if (!HandleStatus(status, message, request.Element, requestUrl, keyName, keyValue))
            {
                throw new ValidationException2(status, message, request.Element, requestUrl, keyName, keyValue);
            }
        }

        return response;
    }

    /// <summary>
    /// Task entry point using HttpWebRequest whatever the static HttpClient flag is; allows one
    /// retry.
    /// </summary>
    protected virtual async Task<XElement> FetchXmlAsync(RequestDescriptor request)
    {
        return await FetchXmlCoreAsync(request, true);
    }

    /// <summary>
    /// Mirrors ExecuteCore, with WaitBeforeRetryAsync in place of PrepareRetry and null in place of
    /// the URL on transport exceptions.
    /// </summary>
    private async Task<XElement> FetchXmlCoreAsync(RequestDescriptor request, bool allowRetry)
    {
        XElement response = null;
        try
        {
            ResponseHolder holder = new ResponseHolder();
            HttpWebRequest webRequest = await CreateRequestAsync(request);
            holder.Response = await webRequest.GetResponseAsync();
            // ResponseHolder carries the response so that reading and parsing its stream runs on a
            // thread-pool thread through Task.Run.
            response = await Task.Run(new Func<XElement>(holder.ReadResponseXml));
        }
        catch (Exception ex)
        {
            // Same classification as ExecuteCore: timeouts and failed connections become
            // ClientException, the rest OperationCanceled with the WebException status appended.
            WebException? webException = ex as WebException;
            if (ex is TimeoutException || (webException != null && (webException.Status == WebExceptionStatus.Timeout || webException.Status == WebExceptionStatus.ConnectFailure)))
            {
                throw new ClientException(ex.Message, ex, null);
            }

            string details = (webException != null) ? (ResourceStrings.LookupString(-337283976) + webException.Status.ToString()) : string.Empty;
            throw new OperationCanceled(ex.Message + details, ex, null);
        }

        string status = response.Attribute(ResourceStrings.LookupString(-337284055)).Value;
        string statusMessage = response.Attribute(ResourceStrings.LookupString(-337288132)).Value;
        if (status != ResourceStrings.LookupString(-337284066))
        {
            string requestUrl = GetRequestUrl(request);
            (string?, string?) tuple = ReadErrorKey(response);
            string? keyName = tuple.Item1;
            string? keyValue = tuple.Item2;
            if (!HandleStatus(status, statusMessage, request.Element, requestUrl, keyName, keyValue))
            {
                if (status == ResourceStrings.LookupString(-337284084) && allowRetry)
                {
                    await WaitBeforeRetryAsync();
                    return await FetchXmlCoreAsync(request, false);
                }

                throw new ValidationException2(status, statusMessage, request.Element, requestUrl, keyName, keyValue);
            }
        }

        return response;
    }

    /// <summary>
    /// async void that swallows every exception, so callers cannot await it or learn whether the
    /// request succeeded.
    /// </summary>
    protected async void FetchDeserializedAsync(RequestDescriptor request)
    {
        try
        {
            await FetchXmlAsync(request);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reads the whole response element as T through Deserializer with fixed looked-up names and
    /// GetDbNull as the null value; the cast throws if the returned object is not a T.
    /// </summary>
    protected async Task<T> FetchDeserializedAsync<T>(RequestDescriptor request)
    {
        XElement response = await FetchXmlAsync(request);
        return (T)Deserializer.ReadValue(typeof(T), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
    }

    /// <summary>
    /// The closure carries the typed callback and this client; its HandleResponse becomes the
    /// XElement success callback for BeginExecute.
    /// </summary>
    protected void ExecuteTypedWithCallbacks<T>(RequestDescriptor request, Action<Exception, XElement> onError, Action<T> onSuccess) where T : new()
    {
        TypedCallbackClosure<T> closure = new TypedCallbackClosure<T>();
        closure.Callback = onSuccess;
        closure.Owner = this;
        BeginExecute(request, onError, closure.HandleResponse);
    }

    /// <summary>
    /// The holder drops the response element and calls the parameterless callback. Exceptions from
    /// it are caught in ResponseReadState and passed to onError.
    /// </summary>
    protected void ExecuteWithCallback(RequestDescriptor request, Action<Exception, XElement> onError, Action onSuccess)
    {
        VoidCallbackHolder holder = new VoidCallbackHolder();
        holder.Callback = onSuccess;
        BeginExecute(request, onError, holder.InvokeCallback);
    }

    /// <summary>
    /// TypedCallbackHolder deserializes with this client's Deserializer before calling onSuccess; a
    /// deserialization failure reaches onError through ResponseReadState's catch.
    /// </summary>
    protected void ExecuteWithCallback<T>(RequestDescriptor request, Action<Exception, XElement> onError, Action<T> onSuccess)
    {
        TypedCallbackHolder<T> holder = new TypedCallbackHolder<T>();
        holder.Callback = onSuccess;
        holder.Owner = this;
        BeginExecute(request, onError, holder.InvokeTyped);
    }

    //XElement => (string?, string?)
    private (string?, string?) ReadErrorKey(XElement response)
    {
        // Both attributes are optional; a missing one yields null, which flows into HandleStatus
        // and ValidationException2 unchanged.
        string? keyName = response.Attribute(ResourceStrings.LookupString(-337283361))?.Value;
        string? keyValue = response.Attribute(ResourceStrings.LookupString(-337283381))?.Value;
        (string?, string?) tuple = (keyName, keyValue);

        return tuple;
    }

    /// <summary>
    /// Base for exceptions that record which URL the request used; RequestUrl is a public field set
    /// only by the constructor.
    /// </summary>
    public abstract class RemoteClientException : Exception
    {
        public string RequestUrl;

        public RemoteClientException(string message, string requestUrl, Exception innerException = null)
            : base(message, innerException)
        {
            RequestUrl = requestUrl;
        }
    }

    private sealed class StreamWriteState
    {
        public HttpWebRequest Request;
        public RemoteXmlClient Owner;
        public string Body;
        public Action<HttpWebRequest> OnSuccess;
        public Action<Exception> OnError;
        /// <summary>
        /// Completes the stream request, writes the body and passes the request on. Any exception
        /// from ending the stream, writing or OnSuccess is given to OnError, and exceptions from
        /// OnError are swallowed because nothing on this thread could handle them.
        /// </summary>
        internal void OnRequestStreamReady(IAsyncResult result)
        {
            Stream? stream = null;
            try
            {
                stream = Request.EndGetRequestStream(result);
                try
                {
                    Owner.WriteBody(stream, Body);
                    Action<HttpWebRequest>? onSuccess = OnSuccess;
                    if (onSuccess != null)
                    {
                        onSuccess(Request);
                    }
                }
                finally
                {
                    ((IDisposable)stream)?.Dispose();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Action<Exception>? onError = OnError;
                    if (onError != null)
                    {
                        onError(ex);
                    }
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Adapts a parameterless callback to the Action&lt;XElement&gt; shape BeginExecute expects.
    /// </summary>
    private sealed class VoidCallbackHolder
    {
        public Action Callback;
        internal void InvokeCallback(XElement response)
        {
            Callback();
        }
    }

    /// <summary>
    /// StringWriter normally reports UTF-16, and XDocument.Save writes the writer's encoding into
    /// the XML declaration; overriding it keeps the declaration at UTF-8 to match the bytes sent.
    /// </summary>
    protected sealed class XmlStringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }
    }

    /// <summary>
    /// Fluent builder: each Add/Set method returns this. The element's name becomes a URL segment,
    /// Version and Revision become root attributes, and attachments come from AttachmentStore.
    /// </summary>
    protected sealed class RequestDescriptor
    {
        /// <summary>
        /// Writes serialized values into Element and keeps large byte arrays aside; GetAttachments
        /// exposes that dictionary to every sender.
        /// </summary>
        protected AttachmentStorage AttachmentStore = new AttachmentStorage();
        public XElement Element;
        public int Version;
        public int Revision;
        private string? pathSuffix;

        /// <summary>
        /// Element starts empty; attributes and children are added by the builder methods.
        /// </summary>
        public RequestDescriptor(string name, int version = 1, int revision = 1)
        {
            Element = new XElement(name);
            Version = version;
            Revision = revision;
        }

        public Dictionary<string, byte[]> GetAttachments()
        {
            return AttachmentStore.Attachments;
        }

        public string? GetPathSuffix()
        {
            return pathSuffix;
        }

        private void StorePathSuffix(string suffix)
        {
            pathSuffix = suffix;
        }

        /// <summary>
        /// Writes the value into Element through AttachmentStore; byte arrays that pass through its
        /// WriteBytes at 32 bytes or more become attachments.
        /// </summary>
        public RequestDescriptor AddSerialized<T>(string name, T value)
        {
            AttachmentStore.WriteValue(typeof(T), name, value, Element, null);

            return this;
        }

        /// <summary>
        /// Uses value.ToString(), so numbers other than double and float follow the current
        /// culture, and a null reference value throws NullReferenceException.
        /// </summary>
        public RequestDescriptor AddAttribute<T>(string name, T value)
        {
            Element.SetAttributeValue(name, value.ToString());
            return this;
        }

        /// <summary>
        /// The suffix is passed through UrlHelper.StripFirstPattern before storage; GetRequestUrl
        /// appends it only when it is not blank.
        /// </summary>
        public RequestDescriptor SetSuffix(string suffix)
        {
            StorePathSuffix(UrlHelper.StripFirstPattern(suffix));
            return this;
        }

        /// <summary>
        /// Null becomes an empty string, because SetAttributeValue with null would remove the
        /// attribute instead of sending it empty.
        /// </summary>
        public RequestDescriptor AddAttribute(string name, string? value)
        {
            Element.SetAttributeValue(name, value ?? string.Empty);
            return this;
        }

        /// <summary>
        /// Invariant culture keeps the decimal point fixed, so 1.5 is sent as "1.5" and never
        /// "1,5".
        /// </summary>
        public RequestDescriptor AddAttribute(string name, double value)
        {
            Element.SetAttributeValue(name, value.ToString(CultureInfo.InvariantCulture));
            return this;
        }

        public RequestDescriptor AddAttribute(string name, float value)
        {
            Element.SetAttributeValue(name, value.ToString(CultureInfo.InvariantCulture));
            return this;
        }

        protected sealed class AttachmentStorage : SerializationValueConverter
        {
            public Dictionary<string, byte[]> Attachments = new();

            /// <summary>
            /// Arrays under 32 bytes stay inline through the base converter. Larger ones get key =
            /// looked-up prefix + current count, and the attribute holds a looked-up marker plus
            /// that key. Example: the third large array gets count 2, so its key ends in "2". Keys
            /// stay distinct because entries are only added here.
            /// </summary>
            protected override void WriteBytes(XElement element, string name, byte[] value)
            {
                if (value.Length < 32)
                {
                    base.WriteBytes(element, name, value);
                    return;
                }

                string key = ResourceStrings.LookupString(-337335706) + Attachments.Count.ToString();
                element.SetAttributeValue(name, ResourceStrings.LookupString(-337315907) + key);
                Attachments[key] = value;
            }
        }
    }

    private sealed class MultipartWriteState
    {
        public HttpWebRequest Request;
        public RemoteXmlClient Owner;
        public string ResourcePath;
        public Dictionary<string, byte[]> Attachments;
        public string Boundary;
        public Action<HttpWebRequest> OnSuccess;
        public Action<Exception> OnError;
        /// <summary>
        /// Same flow as StreamWriteState but writes the multipart body with the stored boundary;
        /// failures, including those from OnSuccess, go to OnError and errors inside OnError are
        /// swallowed.
        /// </summary>
        internal void OnRequestStreamReady(IAsyncResult result)
        {
            Stream? stream = null;
            try
            {
                stream = Request.EndGetRequestStream(result);
                try
                {
                    Owner.WriteBody(stream, ResourcePath, Attachments, Boundary);
                    Action<HttpWebRequest>? onSuccess = OnSuccess;
                    if (onSuccess != null)
                    {
                        onSuccess(Request);
                    }
                }
                finally
                {
                    ((IDisposable)stream)?.Dispose();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Action<Exception>? onError = OnError;
                    if (onError != null)
                    {
                        onError(ex);
                    }
                }
                catch
                {
                }
            }
        }
    }

    private sealed class ResponseHolder
    {
        public WebResponse Response;
        /// <summary>
        /// Disposes the response stream after parsing; the returned element no longer depends on
        /// the stream.
        /// </summary>
        internal XElement ReadResponseXml()
        {
            XElement? result = null;
            using (Stream? stream = Response.GetResponseStream())
            {
                result = XElementSerializer.Load(stream);
            }

            return result;
        }
    }

    public class ValidationException2 : RemoteClientException
    {
        public string ErrorType;

        public string Element;

        public string KeyName;

        public string KeyValue;
        /// <summary>
        /// Keeps the element as its XML string, and passes the message and URL to the base without
        /// an inner exception.
        /// </summary>
        public ValidationException2(string errorType, string message, XElement element, string requestUrl, string? keyName = null, string? keyValue = null)
            : base(message, requestUrl)
        {
            ErrorType = errorType;
            Element = element?.ToString();
            KeyName = keyName;
            KeyValue = keyValue;
        }

        /// <summary>
        /// Replaces Exception.ToString, so the text is the looked-up prefix, the error type, a
        /// separator and the message, without a stack trace.
        /// </summary>
        public override string ToString()
        {
            string prefix = ResourceStrings.LookupString(-337283985);
            string withType = prefix + ErrorType;

            string separator = ResourceStrings.LookupString(-337375690);
            return withType + separator + Message;
        }
    }

    private sealed class TypedCallbackHolder<T0>
    {
        public Action<T0> Callback;

        public RemoteXmlClient Owner;
        /// <summary>
        /// Deserializes the whole response as T0 with the same arguments as
        /// FetchDeserializedAsync&lt;T&gt;, then calls the callback; exceptions propagate to
        /// ResponseReadState's handler.
        /// </summary>
        internal void InvokeTyped(XElement response)
        {
            Action<T0> callback = Callback;

            XElementSerializer deserializer = Owner.Deserializer;

            T0 value = (T0)deserializer.ReadValue(typeof(T0), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
            callback(value);
        }
    }

    private sealed class ResponseReadState
    {
        public HttpWebRequest Request;

        public ResponseRequestContext Context;
        /// <summary>
        /// A parse failure is rethrown as OperationCanceled, and the outer catch wraps it again
        /// before calling OnError. Unhandled non-success statuses go to OnError as
        /// ValidationException2 or, for a retryable first attempt, to a second
        /// ExecuteWithCallbacks. Exceptions from the status check or either callback are also
        /// passed to OnError. The retry's return skips EndOperation so the retried attempt keeps
        /// the pending slot; every other path releases it at the end.
        /// </summary>
        internal void OnResponseReceived(IAsyncResult result)
        {
            WebResponse? response = null;
            Stream? stream = null;
            Exception? failure = null;
            FetchContext context = Context.Context;
            try
            {
                response = Request.EndGetResponse(result);
                try
                {
                    stream = response.GetResponseStream();
                    try
                    {
                        try
                        {
                            Context.Result = XElementSerializer.Load(stream);
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                            throw new OperationCanceled(ResourceStrings.LookupString(-337283637), failure, null);
                        }

                        try
                        {
                            string status = Context.Result.Attribute(ResourceStrings.LookupString(-337284055))!.Value;
                            string message = Context.Result.Attribute(ResourceStrings.LookupString(-337288132))!.Value;
                            if (status != ResourceStrings.LookupString(-337284066))
                            {
                                string requestUrl = context.Owner.GetRequestUrl(context.Element);
                                (string?, string?) tuple = context.Owner.ReadErrorKey(Context.Result);
                                var (keyName, keyValue) = tuple;
                                if (!context.Owner.HandleStatus(status, message, context.Element.Element, requestUrl, keyName, keyValue))
                                {
                                    // RetryEnabled is false on the retried attempt, so a second
                                    // retry-status reply goes to OnError instead of looping.
                                    if (status == ResourceStrings.LookupString(-337284084) && context.RetryEnabled)
                                    {
                                        context.Owner.PrepareRetry();
                                        context.Owner.ExecuteWithCallbacks(context.Element, context.OnError, context.OnSuccess, false);
                                        return;
                                    }

                                    if (context.OnError != null)
                                    {
                                        context.OnError(new ValidationException2(status, message, context.Element.Element, requestUrl, keyName, keyValue), context.Element.Element);
                                    }
                                }
                            }
                            else
                            {
                                Action<XElement>? onSuccess = context.OnSuccess;
                                if (onSuccess != null)
                                {
                                    onSuccess(Context.Result);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                if (context.OnError != null)
                                {
                                    context.OnError(ex, context.Element.Element);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    finally
                    {
                        ((IDisposable)stream)?.Dispose();
                    }
                }
                finally
                {
                    ((IDisposable)response)?.Dispose();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    if (context.OnError != null)
                    {
                        context.OnError(new OperationCanceled(ex.Message, ex, null), context.Element.Element);
                    }
                }
                catch (Exception)
                {
                }
            }

            context.Owner.EndOperation();
        }
    }

    private sealed class ResponseRequestContext
    {
        /// <summary>
        /// Filled by OnResponseReceived with the parsed reply before its status is checked.
        /// </summary>
        public XElement Result;

        public FetchContext Context;
        /// <summary>
        /// Serves as the onSuccess callback of BeginCreateRequest, so the response is only
        /// requested once the body has been written.
        /// </summary>
        internal void BeginResponse(HttpWebRequest webRequest)
        {
            ResponseReadState state = new ResponseReadState();
            state.Context = this;
            state.Request = webRequest;

            state.Request.BeginGetResponse(state.OnResponseReceived, null);
        }
    }

    private sealed partial class TypedCallbackClosure<T0> where T0 : new()
    {
        /// <summary>
        /// Typed success callback for ExecuteTypedWithCallbacks, held until the response arrives.
        /// </summary>
        public Action<T0> Callback;

        public RemoteXmlClient Owner;
    }
    private sealed partial class FetchContext
    {
        public RemoteXmlClient Owner;

        /// <summary>
        /// The request itself, kept so a retry can rebuild and resend it and errors can report its
        /// element and URL.
        /// </summary>
        public RequestDescriptor Element;

        /// <summary>
        /// True on the first attempt and false on the retry, which caps the callback path at two
        /// attempts.
        /// </summary>
        public bool RetryEnabled;

        /// <summary>
        /// Receives the exception together with the request element, not the response.
        /// </summary>
        public Action<Exception, XElement> OnError;

        public Action<XElement> OnSuccess;
    }
}
