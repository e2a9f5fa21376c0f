using System.Xml.Linq;

/// <summary> The service refused the call's credentials (error code of an expired or invalid login). The answer's element is kept for the log. </summary>
internal class AuthenticationException : RemoteXmlClient.RemoteClientException
{
    public AuthenticationException(string message, XElement element, string requestUrl)
        : base(message, requestUrl)
    {
        Element = element?.ToString();
    }

    public string Element;
}
