using System;
using System.Collections.Generic;

[System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal class ApiException : Exception
{
    private int statusCode;
    private string response;
    private IReadOnlyDictionary<string, IEnumerable<string>> headers;

    public ApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, Exception innerException)
        : base(string.Concat(new string[]
        {
            message,
            StringTable.Get(-260626063),
            statusCode.ToString(),
            StringTable.Get(-260626074),
            response == null ? StringTable.Get(-260626155) : response.Substring(0, response.Length >= 512 ? 512 : response.Length)
        }), innerException)
    {
        SetStatusCode(statusCode);
        SetResponseBody(response);
        SetResponseHeaders(headers);
    }

    public int GetStatusCode()
    {
        return statusCode;
    }

    private void SetStatusCode(int value)
    {
        statusCode = value;
    }

    public string GetResponseBody()
    {
        return response;
    }

    private void SetResponseBody(string value)
    {
        response = value;
    }

    public IReadOnlyDictionary<string, IEnumerable<string>> GetResponseHeaders()
    {
        return headers;
    }

    private void SetResponseHeaders(IReadOnlyDictionary<string, IEnumerable<string>> value)
    {
        headers = value;
    }

    public override string ToString()
    {
        return string.Format(StringTable.Get(-260626170), GetResponseBody(), base.ToString());
    }
}
