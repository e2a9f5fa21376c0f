using System.Xml.Linq;

/// <summary> The service refused the call because a precondition on its side was not met. The answer's element is kept for the log. </summary>
internal class PreconditionException : RemoteXmlClient.RemoteClientException
{
    public PreconditionException(string message, XElement element, string requestUrl)
        : base(message, requestUrl)
    {
        Element = element?.ToString();
    }

    public string Element;
}
