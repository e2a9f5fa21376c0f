using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

internal sealed class RequestBuilderBase : IIssueExporter
{
    public SchemaBuilder BuildSchema(PathRewriter pathRewriter, List<ReportRow> rows, List<MemberArgument> arguments, int id)
    {
        return new DocumentationBuilder(pathRewriter, rows);
    }
}

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed partial class ApiClient : ITransformClient
{
    private string baseUrl;
    private HttpClient httpClient;
    private bool authenticatedFlag;

    public ApiClient(string baseUrl, HttpClient httpClient)
    {
        SetBaseUrl(baseUrl);
        this.httpClient = httpClient;
    }

    private static Lazy<JsonSerializerSettings> settings = new Lazy<JsonSerializerSettings>(new Func<JsonSerializerSettings>(CreateSerializerSettings), true);

    private static JsonSerializerSettings CreateSerializerSettings()
    {
        return new JsonSerializerSettings();
    }

    public string GetBaseUrl()
    {
        return baseUrl;
    }

    public void SetBaseUrl(string value)
    {
        baseUrl = value;
        if (!string.IsNullOrEmpty(baseUrl))
        {
            if (!baseUrl.EndsWith(ResourceStrings.LookupString(-337367521)))
            {
                baseUrl += ResourceStrings.LookupString(-337367521);
            }
        }
    }

    protected JsonSerializerSettings GetSerializerSettings()
    {
        return settings.Value;
    }

    public ErrorReport ProcessRequest(ErrorReport report)
    {
        return Task.Run(async () => await ProcessRequestAsync(report, CancellationToken.None)).GetAwaiter().GetResult();
    }

    public bool GetAuthenticatedFlag()
    {
        return authenticatedFlag;
    }

    public void SetAuthenticatedFlag(bool value)
    {
        authenticatedFlag = value;
    }

    protected async Task<ApiResponse<T>> ReadObjectResponseAsync<T>(HttpResponseMessage response, IReadOnlyDictionary<string, IEnumerable<string>> headers, CancellationToken cancellationToken)
    {
        if (response == null || response.Content == null)
        {
            return new ApiResponse<T>(default(T), string.Empty);
        }

        if (GetAuthenticatedFlag())
        {
            string responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            try
            {
                T typedBody = JsonConvert.DeserializeObject<T>(responseText, GetSerializerSettings());
                return new ApiResponse<T>(typedBody, responseText);
            }
            catch (JsonException exception)
            {
                string message = ResourceStrings.LookupString(-337301155) + typeof(T).FullName + ResourceStrings.LookupString(-337364304);
                throw new ApiException(message, (int)response.StatusCode, responseText, headers, exception);
            }
        }

        try
        {
            using (Stream responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
            using (StreamReader streamReader = new StreamReader(responseStream))
            using (JsonTextReader jsonTextReader = new JsonTextReader(streamReader))
            {
                JsonSerializer serializer = JsonSerializer.Create(GetSerializerSettings());
                T typedBody = serializer.Deserialize<T>(jsonTextReader);
                return new ApiResponse<T>(typedBody, string.Empty);
            }
        }
        catch (JsonException exception)
        {
            string message = ResourceStrings.LookupString(-337301082) + typeof(T).FullName + ResourceStrings.LookupString(-337364304);
            throw new ApiException(message, (int)response.StatusCode, string.Empty, headers, exception);
        }
    }

    private string ConvertToString(object value, CultureInfo cultureInfo)
    {
        if (value == null)
        {
            return string.Empty;
        }

        if (value is Enum)
        {
            string name = Enum.GetName(value.GetType(), value);
            if (name != null)
            {
                FieldInfo field = value.GetType().GetTypeInfo().GetDeclaredField(name);
                if (field != null)
                {
                    EnumMemberAttribute attribute = field.GetCustomAttribute(typeof(EnumMemberAttribute)) as EnumMemberAttribute;
                    if (attribute != null)
                    {
                        return attribute.Value != null ? attribute.Value : name;
                    }
                }

                string converted = Convert.ToString(Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), cultureInfo));
                return converted == null ? string.Empty : converted;
            }
        }
        else if (value is bool)
        {
            return Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
        }
        else if (value is byte[])
        {
            return Convert.ToBase64String((byte[])value);
        }
        else if (value is string[])
        {
            return string.Join(ResourceStrings.LookupString(-337327200), (string[])value);
        }
        else if (value.GetType().IsArray)
        {
            Array values = (Array)value;
            string[] valueTextArray = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                valueTextArray[i] = ConvertToString(values.GetValue(i), cultureInfo);
            }
            return string.Join(ResourceStrings.LookupString(-337327200), valueTextArray);
        }

        string result = Convert.ToString(value, cultureInfo);
        return result == null ? string.Empty : result;
    }

    protected struct ApiResponse<T>
    {
        private readonly T value;
        private readonly string rawContent;

        public ApiResponse(T value, string rawContent)
        {
            this.value = value;
            this.rawContent = rawContent;
        }

        public T GetValue()
        {
            return value;
        }

        public string GetRawContent()
        {
            return rawContent;
        }
    }
}

public sealed class QueryOptions
{
    private long skip;
    private long take;
    private long totalCount;
    private string filterText;
    private Dictionary<string, LongId?> parameters;

    public long Skip
    {
        get { return skip; }
        set { skip = value; }
    }

    public long Take
    {
        get { return take; }
        set { take = value; }
    }

    public long GetTotalCount()
    {
        return totalCount;
    }

    // The project (Take) and the building (Skip) under the names that PluginDocument, ComparisonReports.cs and UploadHelper read.
    internal long ProjectId => take;

    internal long BuildingId => skip;

    public void SetTotalCount(long value)
    {
        totalCount = value;
    }

    public string GetFilterText()
    {
        return filterText;
    }

    public void SetFilterText(string value)
    {
        filterText = value;
    }

    public Dictionary<string, LongId?> GetParameters()
    {
        return parameters;
    }

    public void SetParameters(Dictionary<string, LongId?> value)
    {
        parameters = value;
    }
}

internal sealed class CaseInsensitiveDictionary<T> : Dictionary<string, T>
{
    public sealed class DictionaryComparer : IEqualityComparer<CaseInsensitiveDictionary<T>>
    {
        public bool Equals(CaseInsensitiveDictionary<T> left, CaseInsensitiveDictionary<T> right)
        {
            if (left == null && right == null)
            {
                return true;
            }
            if (left == null || right == null)
            {
                return false;
            }
            if (left.Count != right.Count)
            {
                return false;
            }
            return left.Keys.All(key =>
            {
                T value;
                if (right.TryGetValue(key, out value))
                {
                    return left[key].Equals(value);
                }
                return false;
            });
        }

        public int GetHashCode(CaseInsensitiveDictionary<T> dictionary)
        {
            int hash = 17;
            foreach (string key in dictionary.Keys.OrderBy(key => key))
            {
                hash = hash * 31 + key.ToLowerInvariant().GetHashCode();
                hash = hash * 31 + dictionary[key].GetHashCode();
            }
            return hash;
        }
    }
}

internal sealed class MetadataValue
{
    private string stringValue;
    private DateTime? dateValue;
    private KeyValueItem listValue;
    private long metadataId;

    public long MetadataId
    {
        get { return metadataId; }
        set { metadataId = value; }
    }

    public string StringValue
    {
        get { return stringValue; }
        set
        {
            if (!dateValue.HasValue && listValue == null || value == null)
            {
                stringValue = value;
                return;
            }
            throw new ArgumentException(ResourceStrings.LookupString(-337265089));
        }
    }

    public DateTime? DateValue
    {
        get { return dateValue; }
        set
        {
            if (stringValue == null && listValue == null || !value.HasValue)
            {
                dateValue = value;
                return;
            }
            throw new ArgumentException(ResourceStrings.LookupString(-337265089));
        }
    }

    public KeyValueItem ListValue
    {
        get { return listValue; }
        set
        {
            if (!dateValue.HasValue && stringValue == null || value == null)
            {
                listValue = value;
                return;
            }
            throw new ArgumentException(ResourceStrings.LookupString(-337265089));
        }
    }

    public string GetValueAsString()
    {
        if (stringValue != null)
        {
            return StringValue;
        }
        if (dateValue.HasValue)
        {
            return DateValue.Value.Ticks.ToString();
        }
        if (listValue != null)
        {
            return ListValue.Value.ToString();
        }
        return string.Empty;
    }
}

internal sealed class Plane
{
    private Vector3D direction;
    public double offset;

    public Plane(Vector3D direction, double offset)
    {
        SetDirection(direction);
        this.offset = offset;
    }

    public Plane(Vector3D first, Vector3D second, Vector3D third)
    {
        Vector3D normal = Vector3D.Cross(third - second, first - second);
        if (normal.LengthSquared() < 5e-323)
        {
            throw new Exception(ResourceStrings.LookupString(-337307197));
        }
        normal.Normalize();
        SetDirection(normal);
        offset = 0d;
        offset = ComputeSignedDistance(second);
    }

    public Vector3D GetDirection()
    {
        return direction;
    }

    public void SetDirection(Vector3D value)
    {
        direction = value;
    }

    public void Negate()
    {
        direction = -direction;
        offset = -offset;
    }

    public double ComputeSignedDistance(Vector3D point)
    {
        return direction.Dot(point) - offset;
    }

    public double ComputeDistance(Vector3D point)
    {
        return Math.Abs(ComputeSignedDistance(point));
    }

    public Vector3D Project(Vector3D point)
    {
        double distance = ComputeSignedDistance(point);
        return point - GetDirection() * distance;
    }
}
