using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;

internal sealed class UrlHelper
{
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
            if (Uri.TryCreate(input, UriKind.Absolute, out uri))
            {
                Uri uri2;
                if (UrlHelper.TryNormalize(uri, out uri2))
                {
                    return uri2.ToString();
                }
            }
            result = input;
        }
        return result;
    }

    public static Uri NormalizeUrl(Uri url)
    {
        Uri uri;
        Uri result;
        if (url == null)
        {
            result = url;
        }
        else
        {
            UrlHelper.TryNormalize(url, out uri);
            result = uri;
        }
        return result;
    }

    private static bool TryNormalize(Uri url, out Uri result)
    {
        result = url;
        bool result2;
        if (url == null)
        {
            result2 = false;
        }
        else if (url.Scheme != Uri.UriSchemeHttps && url.Scheme != Uri.UriSchemeHttp)
        {
            result2 = false;
        }
        else
        {
            string text = url.ToString();
            if (Uri.CheckHostName(url.Host) != UriHostNameType.Dns)
            {
                result2 = false;
            }
            else if (!url.Host.Contains("."))
            {
                result2 = false;
            }
            else if (text.ToLower().EndsWith(".local"))
            {
                result2 = false;
            }
            else
            {
                string text2 = text;
                if (text.IndexOf("me.calbedex.com") != -1)
                {
                    text2 = text.Replace("me.calbedex.com", "calbedex.com");
                    if (url.Scheme == Uri.UriSchemeHttp)
                    {
                        UrlHelper.LogSink(MethodBase.GetCurrentMethod(), "URL \"" + text + "\" -> text2 \"" + text2 + "\" (http://calbedex extension - http-extension):");
                    }
                }
                else if (text.IndexOf("eu.calbedex.com") != -1)
                {
                    text2 = text.Replace("eu.calbedex.com", "calbedex.com");
                    if (url.Scheme == Uri.UriSchemeHttp)
                    {
                        UrlHelper.LogSink(MethodBase.GetCurrentMethod(), "URL \"" + text + "\" -> text2 \"" + text2 + "\" (http://calbedex extension - http-extension):");
                    }
                }
                else if (url.Host.Contains("-"))
                {
                    string[] array = url.Host.Split(new string[]
                    {
                        "-"
                    }, StringSplitOptions.None);
                    if (array[0].Contains("."))
                    {
                        UrlHelper.LogSink(MethodBase.GetCurrentMethod(), "URL \"" + text + "\" -> Hostname with domain-prefix: Do not yet know what to do with this (domain-extension)");
                    }
                }
                if (url.Scheme == Uri.UriSchemeHttp)
                {
                    UrlHelper.LogSink(MethodBase.GetCurrentMethod(), "URL \"" + text + "\" -> text2 \"" + text2 + "\" (http-->https-extension):");
                    text2 = "https://" + text2.Substring("http://".Length);
                }
                result = new Uri(text2);
                result2 = true;
            }
        }
        return result2;
    }

    public static string EncodeQueryValue(string value)
    {
        return HttpUtility.UrlEncode(value).Replace("+", "%20");
    }

    public static string StripFirstPattern(string str)
    {
        return UrlHelper.RepeatedDashPattern.Replace(str, "-");
    }

    public static string StripSecondPattern(string str)
    {
        return UrlHelper.EdgeDashPattern.Replace(str, "-");
    }

    public static string EscapeLastPathSegment(string endpointUri)
    {
        string[] array = endpointUri.Split(new char[]
        {
            '/'
        });
        array[array.Length - 1] = Uri.EscapeDataString(array[array.Length - 1]);
        return string.Join("/", array);
    }
}
