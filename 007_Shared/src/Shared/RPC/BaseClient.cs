using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Calbedex.Shared.Xml;

namespace CalbedexShared.RPC
{
    /// <summary>
    /// Base of the generated clients of the Calbedex XML-RPC services: builds a command
    /// (&lt;Command name=".." version=".."&gt; with one child element per argument), posts it to the
    /// service and returns the &lt;Response&gt; element. A reply whose result is not "OK" goes to
    /// <see cref="HandleServerError(string, string, XElement, string, string, string)"/>, then raises a <see cref="ServerException"/>.
    /// </summary>
    public class BaseClient
    {
        public const string ResultOk = "OK";

        protected readonly Serializer serializer = new Serializer();

        protected BaseClient(string serviceUrl, bool compress) : this(serviceUrl, null, compress)
        {
        }

        protected BaseClient(string serviceUrl, string commandPrefix, bool compress)
        {
            ServiceUrl = serviceUrl;
            CommandPrefix = commandPrefix;
            Compress = compress;
        }

        public string ServiceUrl { get; }

        public string CommandPrefix { get; }

        public bool Compress { get; }

        /// <summary>Time-out of one request in milliseconds.</summary>
        public int TimeoutMilis { get; set; } = 100000;

        /// <summary>Sends the request XML to the URL and returns the reply text. Tests replace the transport here.</summary>
        public Func<string, string, string> Transport { get; set; }

        protected virtual XElement SendCommandXml(CommandBuilder command)
        {
            XElement request = command.Element;
            string commandName = (string)request.Attribute("name");
            string url = GetCommandUrl(commandName);
            string replyText;
            try
            {
                replyText = (Transport ?? PostXml)(url, request.ToString(SaveOptions.DisableFormatting));
            }
            catch (WebException e) when (e.Response == null)
            {
                throw new NetworkException($"{commandName}: {e.Message}", request, url, e);
            }
            catch (WebException e)
            {
                throw new ProtocolException($"{commandName}: {e.Message}", request, url, e);
            }
            catch (IOException e)
            {
                throw new NetworkException($"{commandName}: {e.Message}", request, url, e);
            }

            XElement reply;
            try
            {
                reply = XElement.Parse(replyText);
            }
            catch (XmlException e)
            {
                throw new ProtocolException($"{commandName}: the reply is no XML: {e.Message}", request, url, e);
            }
            XElement response = reply.Name.LocalName == "Response" ? reply : reply.Element("Response") ?? reply;
            string result = (string)response.Attribute("result") ?? ResultOk;
            if (result != ResultOk)
            {
                string message = (string)response.Attribute("message") ?? (string)response.Element("Message") ?? result;
                string correlationId = (string)response.Attribute("correlationID");
                string errorTrackingId = (string)response.Attribute("errorTrackingID");
                HandleServerError(result, message, request, url, correlationId, errorTrackingId);
                throw new ServerException(result, message, request, url);
            }
            return response;
        }

        protected XElement SendCommandXml(XElement command) => SendCommandXml(new CommandBuilder(command));

        /// <summary>Sends the command and reads its "Result" element as a <typeparamref name="T"/>.</summary>
        protected T SendCommand<T>(CommandBuilder command)
        {
            XElement response = SendCommandXml(command);
            return (T)serializer.GetValue(typeof(T), "Result", Serializer.GetDBNull(), response, null);
        }

        protected Task<XElement> SendCommandXmlAsync(XElement command) => Task.Run(() => SendCommandXml(command));

        protected Task<XElement> SendCommandXmlAsync(CommandBuilder command) => Task.Run(() => SendCommandXml(command));

        /// <summary>Turns a known server error into its own exception (and throws it), or returns false.</summary>
        public virtual bool HandleServerError(string result, string message, XElement command, string url)
        {
            return false;
        }

        public virtual bool HandleServerError(string result, string message, XElement command, string url, string correlationID, string errorTrackingID)
        {
            return HandleServerError(result, message, command, url);
        }

        protected virtual string GetCommandUrl(string commandName)
        {
            string url = (ServiceUrl ?? string.Empty).TrimEnd('/');
            if (!string.IsNullOrEmpty(CommandPrefix))
            {
                url += "/" + CommandPrefix;
            }
            return url + "/" + commandName;
        }

        private string PostXml(string url, string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Timeout = TimeoutMilis;
            request.ReadWriteTimeout = TimeoutMilis;
            if (Compress)
            {
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }
            byte[] data = Encoding.UTF8.GetBytes(body);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>Builds the XML of one command: &lt;Command name="" version=""&gt;&lt;arg&gt;value&lt;/arg&gt;...&lt;/Command&gt;.</summary>
        public class CommandBuilder
        {
            private static readonly Serializer s_serializer = new Serializer();

            public CommandBuilder(string name, int version)
            {
                Element = new XElement("Command", new XAttribute("name", name), new XAttribute("version", version));
            }

            public CommandBuilder(XElement element)
            {
                Element = element;
            }

            public XElement Element { get; }

            public string Name => (string)Element.Attribute("name");

            /// <summary>An argument of a simple type (string, number, bool, date).</summary>
            public CommandBuilder AddArgumentSimple<T>(string name, T value)
            {
                Element.Add(s_serializer.ToElement(name, value, typeof(T)));
                return this;
            }

            /// <summary>An argument of any type (enum, id, list, object).</summary>
            public CommandBuilder AddArgument<T>(string name, T value)
            {
                Element.Add(s_serializer.ToElement(name, value, typeof(T)));
                return this;
            }

            public static implicit operator XElement(CommandBuilder builder) => builder?.Element;
        }

        /// <summary>The service answered with an error result.</summary>
        public class ServerException : Exception
        {
            public ServerException(string result, string msg, XElement command, string url) : base(msg)
            {
                Result = result;
                Command = command;
                Url = url;
            }

            public string Result { get; }

            public XElement Command { get; }

            public string Url { get; }
        }

        /// <summary>The service could not be reached (no connection, time-out).</summary>
        public class NetworkException : Exception
        {
            public NetworkException(string message, XElement command, string url, Exception inner) : base(message, inner)
            {
                Command = command;
                Url = url;
            }

            public XElement Command { get; }

            public string Url { get; }
        }

        /// <summary>The service answered, but not with a valid reply (HTTP error, no XML).</summary>
        public class ProtocolException : Exception
        {
            public ProtocolException(string message, XElement command, string url, Exception inner) : base(message, inner)
            {
                Command = command;
                Url = url;
            }

            public XElement Command { get; }

            public string Url { get; }
        }
    }
}
