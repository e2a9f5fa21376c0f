using System;

internal abstract partial class RemoteXmlClient
{
    /// <summary> A call to the service failed on the client side (the request could not be made, sent or read). </summary>
    public class ClientException : RemoteClientException
    {
        public ClientException(string message)
            : base(message, null)
        {
        }

        public ClientException(string message, Exception innerException)
            : base(message, null, innerException)
        {
        }

        public ClientException(string message, Exception innerException, string requestUrl)
            : base(message, requestUrl, innerException)
        {
        }
    }

    /// <summary> A call to the service was cancelled or timed out before it answered. </summary>
    public class OperationCanceled : RemoteClientException
    {
        public OperationCanceled(string message, Exception innerException, string requestUrl)
            : base(message, requestUrl, innerException)
        {
        }
    }
}
