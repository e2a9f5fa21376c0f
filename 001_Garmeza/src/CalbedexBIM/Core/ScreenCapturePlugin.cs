using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Calbedex.Plugins.Core.Client.Shared.Models;
using NordeBex.ClientLib.UserService;

internal sealed class SessionStarter : IProjectContext
{
    private readonly IUploadSessionView _view;
    private IPluginWebApi _programLink;
    private IProjectRepository _sessionEvent;
    private IProjectStore _store;
    private IPluginHost _credentials;
    private readonly AuxItem _auxItem;
    private UserSessionClaims _sessionClaims;

    public SessionStarter(IUploadSessionView view)
    {
        _view = view;
        string accessToken = view.GetAuthToken();
        Logger.LogDebug(ResourceStrings.LookupString(-337378167), null);

        CadProgram cad = ValidationState.GetProgramType();
        UploadSpec spec = view.GetSessionOptions().CurrentTarget;

        SetProgramLink(CreateProgramLink(cad, spec.Key));
        Logger.GetInstance().SetLiveSink(ProgramLink());

        string appDataName = view.GetSessionOptions().GetClientId();
        _auxItem = new AuxItem(ResourceStrings.LookupString(-337378063) + appDataName, null, view.GetSessionOptions().GetIdentityHost());

        Logger.LogDebug(ResourceStrings.LookupString(-337378074), null);
        ResponseUserSessionClaims claims = GetAuxItem().GetSessionClaims(accessToken);

        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337378094), claims.Result), null);
        SetUserClaims(claims.Value);

        bool customCredential = false;
        try
        {
            if (!view.GetSessionOptions().IsLocalEnvironment())
            {
                SetCredentials(ProjectSession.Open(GetUserClaims().User.Guid, accessToken, view.GetSessionOptions()));
                if (Credentials() != null)
                {
                    IProjectRepository repository = Credentials().GetHostContext();
                    if (repository != null)
                    {
                        Logger.LogDebug(ResourceStrings.LookupString(-337377486), null);
                        StartSession(repository);
                        customCredential = true;
                    }
                }
            }
        }
        catch (Exception e)
        {
            Logger.LogError(ResourceStrings.LookupString(-337377418), e);
        }

        if (!customCredential)
        {
            LongId currentProject = (LongId)(view.GetSessionStatus().GetModel()?.Revision ?? 0L);
            spec = view.GetSessionOptions().CurrentTarget;
            string label = spec.GetLabel();
            StartSession(accessToken, currentProject, label, cad);
        }

        string message = string.Empty;
        spec = view.GetSessionOptions().CurrentTarget;
        SetStore(new LogMessage(accessToken, message, spec.GetOrder(), null));
    }

    public IPluginWebApi ProgramLink()
    {
        return _programLink;
    }

    private void SetProgramLink(IPluginWebApi value)
    {
        _programLink = value;
    }

    public IProjectRepository SessionEvent()
    {
        return _sessionEvent;
    }

    private void SetSessionEvent(IProjectRepository value)
    {
        _sessionEvent = value;
    }

    public IProjectStore ProjectStore()
    {
        return _store;
    }

    private void SetStore(IProjectStore value)
    {
        _store = value;
    }

    public IPluginHost Credentials()
    {
        return _credentials;
    }

    private void SetCredentials(IPluginHost value)
    {
        _credentials = value;
    }

    private AuxItem GetAuxItem()
    {
        return _auxItem;
    }

    private UserSessionClaims GetUserClaims()
    {
        return _sessionClaims;
    }

    private void SetUserClaims(UserSessionClaims value)
    {
        _sessionClaims = value;
    }

    public ViewUser GetViewUser()
    {
        UserSessionClaims claims = GetUserClaims();
        if (claims == null)
        {
            return null;
        }

        return claims.User;
    }

    public List<AuthenticationMethodReferenceEnum> GetAuthenticationMethods()
    {
        UserSessionClaims claims = GetUserClaims();
        if (claims == null)
        {
            return null;
        }

        return claims.AuthenticationMethods;
    }

    public IPluginWebApi CreateProgramLink(CadProgram cad, string key)
    {
        string accessToken = _view.GetAuthToken();
        return new ViewDataService(accessToken, cad, key, TimeSpan.FromMinutes(20));
    }

    internal void OnSessionUpdated(LongId currentProject)
    {
        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337377345), MethodBase.GetCurrentMethod()?.Name, currentProject), null);

        string accessToken = _view.GetAuthToken();
        string label = _view.GetSessionOptions().CurrentTarget.GetLabel();
        CadProgram cad = ValidationState.GetProgramType();
        Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337377408), label, cad), null);

        SetSessionEvent(new SessionEventData(label, accessToken, cad, currentProject));
    }

    private void StartSession(string accessToken, LongId currentProject, string label, CadProgram currentCadProgram)
    {
        Logger.LogDebug(MethodBase.GetCurrentMethod()?.Name + ResourceStrings.LookupString(-337377342), null);
        SetSessionEvent(new SessionEventData(label, accessToken, currentCadProgram, currentProject));
        Logger.LogDebug(MethodBase.GetCurrentMethod()?.Name + ResourceStrings.LookupString(-337377759), null);
        Logger.LogTrace(MethodBase.GetCurrentMethod()?.Name + ResourceStrings.LookupString(-337377675) + label + ResourceStrings.LookupString(-337364304), null);
    }

    private void StartSession(IProjectRepository repository)
    {
        Logger.LogDebug(MethodBase.GetCurrentMethod()?.Name + ResourceStrings.LookupString(-337377342), null);
        SetSessionEvent(repository);
        Logger.LogDebug(MethodBase.GetCurrentMethod()?.Name + ResourceStrings.LookupString(-337377759), null);
    }

    internal void SetMessage(string id, ExportJob job, string operationMessageId)
    {
        SetStore(new LogMessage(id, job.Destination, operationMessageId, null));
    }

    internal void RefreshProgramLink(IUploadSessionView view)
    {
        CadProgram cad = ValidationState.GetProgramType();
        UploadSpec spec = view.GetSessionOptions().CurrentTarget;
        SetProgramLink(CreateProgramLink(cad, spec.Key));
    }
}

internal sealed partial class ResourceDownloader : IDisposable
{
    public int TimeoutMilliseconds = 10000;

    private HttpClient _client = new HttpClient
    {
        DefaultRequestHeaders =
        {
            CacheControl = new CacheControlHeaderValue { NoCache = true }
        }
    };

    public ResourceDownloader()
    {
        _client.DefaultRequestHeaders.TryAddWithoutValidation(
            ResourceStrings.LookupString(-337285847),
            ResourceStrings.LookupString(-337285862));
    }

    public void Dispose()
    {
        _client?.Dispose();
        _client = null;
    }

    public void CancelPending()
    {
        if (_client == null)
        {
            throw new Exception(ResourceStrings.LookupString(-337285878));
        }

        _client.CancelPendingRequests();
    }

    private Exception GetRealException(Exception ex)
    {
        if (ex is AggregateException aggregateException)
        {
            return aggregateException.Flatten();
        }

        return ex.InnerException ?? ex;
    }

    public WaitHandle DownloadAll(
        IEnumerable<string> urls,
        bool hasDisposeStreams,
        Action<MemoryStream[]> resultCallback,
        Action<Exception> handler)
    {
        if (_client == null)
        {
            throw new Exception(ResourceStrings.LookupString(-337285878));
        }

        int count = urls.Count();
        MemoryStream[] results = new MemoryStream[count];
        object lockObject = new object();
        bool breached = false;
        int numberOfUrlsRemaining = count;
        int index = 0;
        EventWaitHandle doneEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

        foreach (string url in urls)
        {
            int j = index++;
            _client.GetByteArrayAsync(url).ContinueWith(t =>
            {
                try
                {
                    if (t.Exception != null)
                    {
                        throw GetRealException(t.Exception);
                    }

                    if (!breached)
                    {
                        byte[] bytes = t.Result;
                        results[j] = new MemoryStream(bytes);
                    }
                }
                catch (Exception ex)
                {
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(lockObject, ref lockTaken);
                        if (!breached)
                        {
                            breached = true;

                            try
                            {
                                handler?.Invoke(ex.InnerException ?? ex);
                            }
                            catch
                            { }
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(lockObject);
                        }
                    }
                }
                finally
                {
                    if (Interlocked.Decrement(ref numberOfUrlsRemaining) == 0)
                    {
                        if (!breached)
                        {
                            try
                            {
                                resultCallback(results);
                            }
                            catch (Exception ex)
                            {
                                handler?.Invoke(ex.InnerException ?? ex);
                            }
                        }

                        doneEvent.Set();

                        if (hasDisposeStreams)
                        {
                            foreach (MemoryStream stream in results)
                            {
                                stream?.Dispose();
                            }
                        }
                    }
                }
            });
        }

        return doneEvent;
    }

    public WaitHandle DownloadAll(string url, bool hasDisposeStream, Action<MemoryStream> resultCallback, Action<Exception> handler)
    {
        return DownloadAll(
            new[] { url }, hasDisposeStream, streams => resultCallback(streams[0]),
            handler);
    }

    public Task DownloadStreamAsync(string url, Action<Stream> resultCallback, Action<Exception> handler, int numberOfRetries)
    {
        if (_client == null)
        {
            throw new Exception(ResourceStrings.LookupString(-337285878));
        }

        return _client.GetStreamAsync(url).ContinueWith(t =>
        {
            Stream stream = null;
            bool retry = true;
            try
            {
                if (t.Exception != null)
                {
                    throw GetRealException(t.Exception);
                }

                stream = t.Result;
                try
                {
                    retry = false;
                    resultCallback(stream);
                }
                catch (StreamAbortException)
                {
                    retry = true;
                    throw;
                }

                stream.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    if (numberOfRetries > 0 & retry)
                    {
                        Task.Delay(1000).Wait();
                        DownloadStreamAsync(url, resultCallback, handler, numberOfRetries - 1);
                    }
                    else
                    {
                        handler?.Invoke(ex);
                    }
                }
                catch
                { }
            }
        });
    }
}

internal sealed class VersionNumber : IComparable
{
    private string _versionString;
    private int _comparableVersion;

    public VersionNumber(string version)
    {
        try
        {
            string[] versions = version.Split('.');
            if (versions.Length != 2)
            {
                throw new ArgumentException();
            }

            _comparableVersion = checked((int.Parse(versions[0]) << 16) + int.Parse(versions[1]));
            _versionString = version;
        }
        catch
        {
            throw new ArgumentException(version + ResourceStrings.LookupString(-337265046));
        }
    }

    public static bool operator <(VersionNumber x, VersionNumber y)
    {
        return x._comparableVersion < y._comparableVersion;
    }

    public static bool operator >(VersionNumber x, VersionNumber y)
    {
        return x._comparableVersion > y._comparableVersion;
    }

    public static bool operator <=(VersionNumber x, VersionNumber y)
    {
        return x._comparableVersion <= y._comparableVersion;
    }

    public static bool operator >=(VersionNumber x, VersionNumber y)
    {
        return x._comparableVersion >= y._comparableVersion;
    }

    public string GetSource()
    {
        return _versionString;
    }

    public int CompareTo(object obj)
    {
        VersionNumber other = obj as VersionNumber;
        return _comparableVersion.CompareTo(other._comparableVersion);
    }

    public static implicit operator VersionNumber(string versionString)
    {
        return new VersionNumber(versionString);
    }

    public override string ToString()
    {
        return _versionString;
    }
}

internal sealed class ViewOptions
{
    private UploadRecord _file;
    private bool _onlySurroundings;
    private bool _enableGridlines;
    private bool _enableRooms;

    [DataMember(IsRequired = true)]
    public UploadRecord File
    {
        get
        {
            return _file;
        }
        set
        {
            _file = value;
        }
    }

    public bool OnlySurroundings
    {
        get
        {
            return _onlySurroundings;
        }
        set
        {
            _onlySurroundings = value;
        }
    }

    public bool EnableGridlines
    {
        get
        {
            return _enableGridlines;
        }
        set
        {
            _enableGridlines = value;
        }
    }

    public bool EnableRooms
    {
        get
        {
            return _enableRooms;
        }
        set
        {
            _enableRooms = value;
        }
    }
}

public sealed class RowIndex
{
    private readonly int _index;

    public RowIndex(int index)
    {
        _index = index;
    }

    public int GetIndex()
    {
        return _index;
    }
}
