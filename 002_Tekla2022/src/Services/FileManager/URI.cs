/*
 * Rewrites and encodes service URLs. NormalizeUrl only changes absolute http or https URLs on DNS
 * hosts inside one fixed domain that do not end in "/edit". For those it routes legacy path
 * segments through a proxy path and upgrades http to https; everything else comes back unchanged.
 * The other helpers add a "-bff" suffix to certain host labels, percent-encode text and escape the
 * last path segment. LogAction does nothing until a caller replaces it.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;

internal sealed class UrlHelper
{
    public static Action<MethodBase, string> LogAction = (a, s) => { };

    static readonly Regex decentRegex = new Regex("(.*decent)(\\.calbedex\\.com|\\.calbedex\\.dev|\\.calbedex\\.cloud)(.*)");
    static readonly Regex gatewayRegex = new Regex("(.*gateway)(\\.calbedex\\.cloud|\\.calbedex\\.com|\\.calbedex\\.dev)(.*)");


    /// <summary>
    /// Returns the input as-is when it is null, empty, not absolute, or rejected by the sanitizer.
    /// </summary>
    public static string NormalizeUrl(string uri)
    {
        if (string.IsNullOrEmpty(uri))
        {
            return uri;
        }

        if (Uri.TryCreate(uri, UriKind.Absolute, out Uri resultUri))
        {
            if (TrySanitizeAbsoluteUrl(resultUri, out resultUri))
                return resultUri.ToString();
        }

        return uri;

    }

    public static Uri NormalizeUrl(Uri resultUri)
    {
        if (resultUri == null)
            return resultUri;

        TrySanitizeAbsoluteUrl(resultUri, out resultUri);
        return resultUri;
    }

    static bool TrySanitizeAbsoluteUrl(Uri uri, out Uri resultUri)
    {
        resultUri = uri;

        if (uri == null)
            return false;

        // Other schemes, such as ftp, are rejected and come back unchanged.
        if (uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeHttp)
            return false;

        string origin = uri.ToString();

        if (Uri.CheckHostName(uri.Host) == UriHostNameType.Dns)
        {
            if (!uri.Host.Contains(".calbedex."))
                return false;

            if (origin.ToLower().EndsWith("/edit"))
                return false;
        }
        else
            return false;

        string editedUrlPath = origin;
        // Only the first matching rule rewrites the path: a URL with the first legacy segment gets
        // the proxy prefix, and the second segment is not checked.
        if (origin.IndexOf("/decent20") != -1)
        {
            editedUrlPath = origin.Replace("/decent20", "/x/plugin-proxy/web/decent20");

            if (uri.Scheme == Uri.UriSchemeHttp)
                LogAction(System.Reflection.MethodInfo.GetCurrentMethod(), $"Replacing API call {origin} to use https with new edge-gateway architecture");
        }
        else if (origin.IndexOf("/web20") != -1)
        {
            editedUrlPath = origin.Replace("/web20", "/x/plugin-proxy/web/web20");
            if (uri.Scheme == Uri.UriSchemeHttp)
                LogAction(System.Reflection.MethodInfo.GetCurrentMethod(), $"Replacing API call {origin} to use https with new edge-gateway architecture");
        }
        else if (uri.Host.Contains("bff.calbedex") && uri.Host.Split(new string[] { "bff.calbedex" }, StringSplitOptions.None)[0].Contains(".calbedex.") == true)
        {
            // This branch only logs; the URL is left as it is.
            LogAction(System.Reflection.MethodInfo.GetCurrentMethod(), $"Testing new edge-gateway architecture for legacy API call {origin}");
        }

        if (uri.Scheme == Uri.UriSchemeHttp)
        {
            LogAction(System.Reflection.MethodInfo.GetCurrentMethod(), $"Changing API call {origin} to use https...");
            // Swaps the leading "http" for "https" and keeps the rest, including any proxy rewrite
            // made above.
            editedUrlPath = "https" + editedUrlPath.Substring("http".Length);
        }

        resultUri = new Uri(editedUrlPath);

        return true;
    }

    /// <summary>
    /// UrlEncode turns spaces into '+', which is then replaced; for example "a b" becomes "a%20b".
    /// A literal '+' is encoded as %2B first, so it is unaffected.
    /// </summary>
    public static string EncodeUrlComponent(string uriString) => HttpUtility.UrlEncode(uriString).Replace("+", "%20");

    public static string RemoveInvalidChars(string uriStr)
    {
        // Turns a "decent" host label followed by one of the three domain suffixes into
        // "decent-bff"; input that does not match is returned unchanged.
        return decentRegex.Replace(uriStr, @"$1-bff${2}$3");
    }

    public static string RemoveInvalidFileNameChars(string uriStr)
    {
        return gatewayRegex.Replace(uriStr, @"$1-bff${2}$3");
    }

    public static string EscapeLastPathSegment(string fullResourceUri)
    {
        // Splits on every '/' and escapes only the last element; with a trailing slash that
        // element is empty, so nothing changes.
        string[] elements = fullResourceUri.Split('/');
        elements[elements.Length - 1] = Uri.EscapeDataString(elements[elements.Length - 1]);
        return String.Join("/", elements);
    }
}
