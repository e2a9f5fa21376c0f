/*
 * Extension helpers for setting up HttpClient. One checks a dictionary of custom headers and then
 * copies it onto the client's default request headers. The other maps an AuthenticationKind to the
 * scheme word used in an authorization header.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
#endregion

internal static class HttpClientExtensions
{
    public static void AddHeaders(this HttpClient client, Dictionary<string, string> dict)
    {
        if (dict == null)
        {
            return;
        }

        // Every key is checked before any value, and nothing is added until both checks pass, so a
        // dictionary with a bad entry leaves the client untouched.
        if (dict.Any(add => string.IsNullOrEmpty(add.Key)))
        {
            throw new ClientException("One or more custom headers are missing a key, please make sure that all headers have key.");
        }

        if (dict.Any(add => string.IsNullOrEmpty(add.Value)))
        {
            throw new ClientException("Header '" + dict.First(get => string.IsNullOrEmpty(get.Value)).Key + "' is missing a value, please make sure that all headers have a value corresponding to their key.");
        }

        // Keys and values are trimmed before they are added. A header the client rejects is
        // wrapped in a ClientException, but entries added before it stay on the client.
        try
        {
            foreach (var item in dict)
            {
                client.DefaultRequestHeaders.Add(item.Key.Trim(), item.Value.Trim());
            }
        }
        catch (Exception e)
        {
            throw new ClientException("Unable to set headers, please make sure that the are valid request headers.", e);
        }
    }

    public static string DescribeAuth(this AuthenticationKind authType)
    {
        switch (authType)
        {
            case AuthenticationKind.NordeBexAuth:
                return "Bearer";
            case AuthenticationKind.ServiceToken:
                return "ServiceToken";
            // Any other kind, including an undefined enum value, is rejected.
            default:
                throw new ClientException(string.Format("Invalid auth type when setting authorization type: {0}", authType));
        }
    }
}
