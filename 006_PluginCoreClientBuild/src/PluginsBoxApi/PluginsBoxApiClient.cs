using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using Calbedex.Shared.RPC;
using Newtonsoft.Json;

// The Box REST API ("PluginsBoxApi") that BuildService calls: one POST of a JSON request per call,
// answered with a JSON response. Request and response types, the interface and its HTTP client.
namespace PluginsBoxApi.Entities
{
    public class GetBoxSettingsRequest
    {
        public int SiteRightsID { get; set; }
    }

    public class GetAllProjectsRequest
    {
    }

    public class GetAllProjectsResponse : PluginsBoxResponse
    {
        public List<Project> AccessibleProjects { get; set; }
    }

    public class GetFoldersRequest
    {
        public RPC_ID ProjectID { get; set; }
    }

    public class GetFoldersResponse : PluginsBoxResponse
    {
        public List<Folder> Folders { get; set; }
    }

    public class GetLanguageRequest
    {
        public RPC_ID ProjectID { get; set; }
    }

    public class GetInitialProjectRequest
    {
    }

    public class GetInitialProjectResponse : PluginsBoxResponse
    {
        public Project Project { get; set; }
    }

    public class GetUserDataRequest
    {
    }

    public class CreateNewLogEntryRequest
    {
        public RPC_ID ProjectID { get; set; }
        public string Message { get; set; }
    }

    public class CreateNewLogEntryResponse : PluginsBoxResponse
    {
        public long UploadLogID { get; set; }
    }

    public class GetProjectRequest
    {
        public RPC_ID ProjectID { get; set; }
    }

    public class GetProjectResponse : PluginsBoxResponse
    {
        public Project Project { get; set; }
    }

    public class SetLatestProjectRequest
    {
        public RPC_ID ProjectID { get; set; }
    }

    public class SetLatestProjectResponse : PluginsBoxResponse
    {
    }

    public class UploadDataRequestFile
    {
        public string Name { get; set; }
        public int? BuildingModelID { get; set; }
        public string ExternalID { get; set; }
        public bool IsDrawing { get; set; }
    }

    public class GetUploadDataRequest
    {
        public RPC_ID ProjectID { get; set; }
        public int BuildingBaseID { get; set; }
        public List<UploadDataRequestFile> UploadDataRequestFiles { get; set; }
    }

    public class ValidateFilesRequest
    {
        public RPC_ID ProjectID { get; set; }
        public int BuildingBaseID { get; set; }
        public List<BoxValidateFile> Files { get; set; }
    }

    public class CommitUploadRequest
    {
        public RPC_ID ProjectID { get; set; }
        public CommitUploadModel Model { get; set; }
        public List<CommitUploadFile> Drawings { get; set; }
        public int BuildingBaseID { get; set; }
    }

    public class CommitUploadResponse : PluginsBoxResponse
    {
    }

    public class ValidateFileNamingTemplatesRequest
    {
        public RPC_ID ProjectID { get; set; }
        public List<ValidateFileNameData> Files { get; set; }
    }

    public class ValidateFileNamingTemplatesResponse : PluginsBoxResponse
    {
        public List<FileNameValidationResult> ValidationResults { get; set; }
    }

    public class GetUseNewUploadFlowRequest
    {
        public RPC_ID ProjectID { get; set; }
    }

    public class GetUseNewUploadFlowResponse : PluginsBoxResponse
    {
        public bool UseNewFlow { get; set; }
    }

    public class UncommitInBimRequest
    {
        public RPC_ID ProjectID { get; set; }
        public List<long> BuildingModelIds { get; set; }
    }

    public class UncommitInBimResponse : PluginsBoxResponse
    {
        public RollbackResponseEnum ResponseEnum { get; set; }
    }

    public interface IPluginsBoxApi
    {
        GetBoxSettingsResponse GetBoxSettings(GetBoxSettingsRequest request);
        GetAllProjectsResponse GetAllProjects(GetAllProjectsRequest request);
        GetFoldersResponse GetFolders(GetFoldersRequest request);
        GetLanguageResponse GetLanguage(GetLanguageRequest request);
        GetInitialProjectResponse GetInitialProject(GetInitialProjectRequest request);
        GetUserDataResponse GetUserData(GetUserDataRequest request);
        CreateNewLogEntryResponse CreateNewLogEntry(CreateNewLogEntryRequest request);
        GetProjectResponse GetProject(GetProjectRequest request);
        SetLatestProjectResponse SetLatestProject(SetLatestProjectRequest request);
        GetUploadDataResponse GetUploadData(GetUploadDataRequest request);
        ValidateFilesResponse ValidateFiles(ValidateFilesRequest request);
        CommitUploadResponse CommitUpload(CommitUploadRequest request);
        ValidateFileNamingTemplatesResponse ValidateFileNamingTemplates(ValidateFileNamingTemplatesRequest request);
        GetUseNewUploadFlowResponse GetUseNewUploadFlow(GetUseNewUploadFlowRequest request);
        UncommitInBimResponse UncommitInBim(UncommitInBimRequest request);
    }

    /// <summary>The service answered a call with an HTTP error status.</summary>
    public class PluginsBoxApiException : Exception
    {
        public PluginsBoxApiException(HttpStatusCode statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }

    /// <summary>
    /// HTTP client of the Box API: POSTs each request as JSON to {baseUrl}/{call name} with the user's
    /// authentication, the client version and the CAD program as headers; a request type can have its own time-out.
    /// </summary>
    public class PluginsBoxApiClient : IPluginsBoxApi
    {
        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(100);

        private readonly string _baseUrl;
        private readonly string _auth;
        private readonly string _clientVersion;
        private readonly ProgramEnum _program;
        private readonly Dictionary<Type, TimeSpan> _timeouts;
        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            Converters = { new RpcIdJsonConverter() },
            NullValueHandling = NullValueHandling.Ignore
        };

        public PluginsBoxApiClient(string baseUrl, string auth, string clientVersion, ProgramEnum program, Dictionary<Type, TimeSpan> timeouts = null)
        {
            _baseUrl = (baseUrl ?? string.Empty).TrimEnd('/');
            _auth = auth;
            _clientVersion = clientVersion;
            _program = program;
            _timeouts = timeouts ?? new Dictionary<Type, TimeSpan>();
        }

        /// <summary>Sends the request body to the URL and returns the status and the reply body. Tests replace the transport here.</summary>
        public Func<HttpRequestMessage, TimeSpan, Tuple<HttpStatusCode, string>> Transport { get; set; }

        public GetBoxSettingsResponse GetBoxSettings(GetBoxSettingsRequest request) => Post<GetBoxSettingsResponse>("GetBoxSettings", request);
        public GetAllProjectsResponse GetAllProjects(GetAllProjectsRequest request) => Post<GetAllProjectsResponse>("GetAllProjects", request);
        public GetFoldersResponse GetFolders(GetFoldersRequest request) => Post<GetFoldersResponse>("GetFolders", request);
        public GetLanguageResponse GetLanguage(GetLanguageRequest request) => Post<GetLanguageResponse>("GetLanguage", request);
        public GetInitialProjectResponse GetInitialProject(GetInitialProjectRequest request) => Post<GetInitialProjectResponse>("GetInitialProject", request);
        public GetUserDataResponse GetUserData(GetUserDataRequest request) => Post<GetUserDataResponse>("GetUserData", request);
        public CreateNewLogEntryResponse CreateNewLogEntry(CreateNewLogEntryRequest request) => Post<CreateNewLogEntryResponse>("CreateNewLogEntry", request);
        public GetProjectResponse GetProject(GetProjectRequest request) => Post<GetProjectResponse>("GetProject", request);
        public SetLatestProjectResponse SetLatestProject(SetLatestProjectRequest request) => Post<SetLatestProjectResponse>("SetLatestProject", request);
        public GetUploadDataResponse GetUploadData(GetUploadDataRequest request) => Post<GetUploadDataResponse>("GetUploadData", request);
        public ValidateFilesResponse ValidateFiles(ValidateFilesRequest request) => Post<ValidateFilesResponse>("ValidateFiles", request);
        public CommitUploadResponse CommitUpload(CommitUploadRequest request) => Post<CommitUploadResponse>("CommitUpload", request);
        public ValidateFileNamingTemplatesResponse ValidateFileNamingTemplates(ValidateFileNamingTemplatesRequest request) => Post<ValidateFileNamingTemplatesResponse>("ValidateFileNamingTemplates", request);
        public GetUseNewUploadFlowResponse GetUseNewUploadFlow(GetUseNewUploadFlowRequest request) => Post<GetUseNewUploadFlowResponse>("GetUseNewUploadFlow", request);
        public UncommitInBimResponse UncommitInBim(UncommitInBimRequest request) => Post<UncommitInBimResponse>("UncommitInBim", request);

        private TResponse Post<TResponse>(string call, object request) where TResponse : PluginsBoxResponse, new()
        {
            TimeSpan timeout = _timeouts.TryGetValue(request.GetType(), out TimeSpan t) ? t : DefaultTimeout;
            var message = new HttpRequestMessage(HttpMethod.Post, _baseUrl + "/" + call)
            {
                Content = new StringContent(JsonConvert.SerializeObject(request, _settings), Encoding.UTF8, "application/json")
            };
            message.Headers.TryAddWithoutValidation("Authorization", _auth);
            message.Headers.TryAddWithoutValidation("X-Client-Version", _clientVersion);
            message.Headers.TryAddWithoutValidation("X-Program", _program.ToString());

            Tuple<HttpStatusCode, string> reply = (Transport ?? Send)(message, timeout);
            if ((int)reply.Item1 < 200 || (int)reply.Item1 >= 300)
            {
                throw new PluginsBoxApiException(reply.Item1, $"{call}: {(int)reply.Item1} {reply.Item2}");
            }
            return string.IsNullOrWhiteSpace(reply.Item2)
                ? new TResponse()
                : JsonConvert.DeserializeObject<TResponse>(reply.Item2, _settings);
        }

        private static Tuple<HttpStatusCode, string> Send(HttpRequestMessage message, TimeSpan timeout)
        {
            using (var client = new HttpClient { Timeout = timeout })
            using (HttpResponseMessage response = client.SendAsync(message).GetAwaiter().GetResult())
            {
                return Tuple.Create(response.StatusCode, response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }
        }

        /// <summary>Writes and reads an <see cref="RPC_ID"/> as the plain number the service uses.</summary>
        private sealed class RpcIdJsonConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => objectType == typeof(RPC_ID) || objectType == typeof(RPC_ID?);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                if (value == null) writer.WriteNull();
                else writer.WriteValue(((RPC_ID)value).ToLong());
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                return new RPC_ID(Convert.ToInt64(reader.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
