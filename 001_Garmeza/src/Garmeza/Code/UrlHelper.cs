/*
 * Normalizes absolute http and https URLs, and provides helpers for query encoding, dash cleanup
 * and path escaping. TryNormalize accepts only DNS host names that contain a dot. It folds two
 * regional subdomain host strings into the base domain and upgrades http to https, and it reports
 * rewrites and odd hosts through LogSink. Both NormalizeUrl overloads return their input unchanged
 * whenever TryNormalize rejects it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;

internal sealed class UrlHelper
{
    /// <summary>
    /// The default sink does nothing. Callers can assign a delegate to receive normalization
    /// messages.
    /// </summary>
    public static Action<MethodBase, string> LogSink = delegate (MethodBase arg1, string arg2)
    {
    };

    private static readonly Regex RepeatedDashPattern = new Regex("--+");

    private static readonly Regex EdgeDashPattern = new Regex("(^-+|-+$)");

    public static string NormalizeUrl(string input)
    {
        string result;
        if (string.IsNullOrEmpty(input))
        {
            result = input;
        }
        else
        {
            Uri uri;
            // Relative or unparsable text is returned as given rather than rejected.
            if (Uri.TryCreate(input, UriKind.Absolute, out uri))
            {
                Uri normalized;
                if (UrlHelper.TryNormalize(uri, out normalized))
                {
                    return normalized.ToString();
                }
            }
            result = input;
        }
        return result;
    }

    public static Uri NormalizeUrl(Uri url)
    {
        Uri normalized;
        Uri result;
        if (url == null)
        {
            result = url;
        }
        else
        {
            // The returned bool is ignored. On failure TryNormalize leaves result set to the
            // original Uri, so that Uri comes back.
            UrlHelper.TryNormalize(url, out normalized);
            result = normalized;
        }
        return result;
    }

    private static bool TryNormalize(Uri url, out Uri result)
    {
        // Assigned first so that every failing branch hands back the original Uri.
        result = url;
        bool succeeded;
        if (url == null)
        {
            succeeded = false;
        }
        else if (url.Scheme != Uri.UriSchemeHttps && url.Scheme != Uri.UriSchemeHttp)
        {
            succeeded = false;
        }
        else
        {
            string urlText = url.ToString();
            if (Uri.CheckHostName(url.Host) != UriHostNameType.Dns)
            {
                succeeded = false;
            }
            else if (!url.Host.Contains("."))
            {
                succeeded = false;
            }
            else if (urlText.ToLower().EndsWith(".local"))
            {
                succeeded = false;
            }
            else
            {
                string normalizedUrl = urlText;
                if (urlText.IndexOf("me.calbedex.com") != -1)
                {
                    // Replace acts on the whole URL text, so every occurrence in the host, path or
                    // query is rewritten.
                    normalizedUrl = urlText.Replace("me.calbedex.com", "calbedex.com");
                    if (url.Scheme == Uri.UriSchemeHttp)
                    {
                        UrlHelper.LogSink(MethodBase.GetCurrentMethod(), "URL \"" + urlText + "\" -> text2 \"" + normalizedUrl + "\" (http://calbedex extension - http-extension):");
                    }
                }
                else if (urlText.IndexOf("eu.calbedex.com") != -1)
                {
                    normalizedUrl = urlText.Replace("eu.calbedex.com", "calbedex.com");
                    if (url.Scheme == Uri.UriSchemeHttp)
                    {
                        UrlHelper.LogSink(MethodBase.GetCurrentMethod(), "URL \"" + urlText + "\" -> text2 \"" + normalizedUrl + "\" (http://calbedex extension - http-extension):");
                    }
                }
                else if (url.Host.Contains("-"))
                {
                    string[] hostParts = url.Host.Split(new string[]
                    {
                        "-"
                    }, StringSplitOptions.None);
                    if (hostParts[0].Contains("."))
                    {
                        UrlHelper.LogSink(MethodBase.GetCurrentMethod(), "URL \"" + urlText + "\" -> Hostname with domain-prefix: Do not yet know what to do with this (domain-extension)");
                    }
                }
                if (url.Scheme == Uri.UriSchemeHttp)
                {
                    UrlHelper.LogSink(MethodBase.GetCurrentMethod(), "URL \"" + urlText + "\" -> text2 \"" + normalizedUrl + "\" (http-->https-extension):");
                    normalizedUrl = "https://" + normalizedUrl.Substring("http://".Length);
                }
                result = new Uri(normalizedUrl);
                succeeded = true;
            }
        }
        return succeeded;
    }

    public static string EncodeQueryValue(string value)
    {
        // UrlEncode writes spaces as '+'. A literal '+' in the input is already encoded as %2B, so
        // replacing '+' with %20 changes only the spaces.
        return HttpUtility.UrlEncode(value).Replace("+", "%20");
    }

    public static string StripFirstPattern(string str)
    {
        // Collapses each run of two or more dashes into one, so "a---b" becomes "a-b".
        return UrlHelper.RepeatedDashPattern.Replace(str, "-");
    }

    public static string StripSecondPattern(string str)
    {
        // Replaces any run of dashes at the start or end with a single dash, so "--a-" becomes
        // "-a-".
        return UrlHelper.EdgeDashPattern.Replace(str, "-");
    }

    public static string EscapeLastPathSegment(string endpointUri)
    {
        string[] segments = endpointUri.Split(new char[]
        {
            '/'
        });
        // Only the text after the last '/' is escaped, so "files/my file#1" becomes
        // "files/my%20file%231". Input without a slash is escaped whole.
        segments[segments.Length - 1] = Uri.EscapeDataString(segments[segments.Length - 1]);
        return string.Join("/", segments);
    }
}
