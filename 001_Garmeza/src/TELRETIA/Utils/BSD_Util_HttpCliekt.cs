/*
 * Extension helpers for HttpClient setup. One copies a dictionary of default request headers after
 * checking it; the other maps an auth type to its display string.
 */
using FluentValidation.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

internal static class HttpHeaderExtensions
{
    public static void AddHeaders(this HttpClient client, Dictionary<string, string> headers)
    {
        // A null dictionary is a no-op, not an error.
        if (headers is null) return;

        // Both checks run over the whole dictionary before any header is added. An empty key or
        // value then adds nothing.
        if (headers.Any(x => string.IsNullOrEmpty(x.Key))) throw new RemoteXmlClient.ClientException("HttpClient header cannot contain empty key name");
        if (headers.Any(x => string.IsNullOrEmpty(x.Value))) throw new RemoteXmlClient.ClientException($"HttpClient header '{headers.First(x => string.IsNullOrEmpty(x.Value)).Key}' cannot be empty");

        try
        {
            // Keys and values are trimmed only after the emptiness checks. A failure partway
            // through can leave earlier headers already added.
            foreach (var header in headers)
                client.DefaultRequestHeaders.Add(header.Key.Trim(), header.Value.Trim());
        }
        catch (Exception ex) { throw new RemoteXmlClient.ClientException("Failed to define an HttpClient header which contained invalid characters.", ex); }
    }

    public static string DescribeAuthType(this AuthType authType)
    {
        // Only these two auth types have a description; any other value throws with the value in
        // the message.
        if (authType == AuthType.NordeBexAuth) return ResourceStrings.LookupString(-337368891);
        if (authType == AuthType.ServiceToken) return ResourceStrings.LookupString(-337368272);
        throw new RemoteXmlClient.ClientException(string.Format(ResourceStrings.LookupString(-337368281), authType));
    }
}
