using System.Xml.Linq;

/// <summary> The service reported that the export (upload) itself failed. The answer's element is kept for the log. </summary>
internal class ExportException2 : RemoteXmlClient.RemoteClientException
{
    public ExportException2(string message, XElement element, string requestUrl)
        : base(message, requestUrl)
    {
        Element = element?.ToString();
    }

    public string Element;
}
