using System;
using System.Xml.Linq;

internal abstract partial class RemoteXmlClient
{
    private sealed partial class TypedCallbackClosure<T0> where T0 : new()
    {
        /// <summary> The answer of a typed call arrived: read it as a T0 and hand it to the callback. </summary>
        internal void HandleResponse(XElement response)
        {
            T0 value = (T0)Owner.Deserializer.ReadValue(typeof(T0), ResourceStrings.LookupString(-337368490), XElementSerializer.GetDbNull(), response, ResourceStrings.LookupString(-337368502), null);
            Callback?.Invoke(value);
        }
    }

    private sealed partial class FetchContext
    {
        /// <summary> The request could not be made: report it as a client error and end the operation. </summary>
        internal void HandleRequestError(Exception ex)
        {
            try
            {
                if (OnError != null)
                {
                    OnError(ex as RemoteClientException ?? new ClientException(ex.Message, ex, null), Element.Element);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Owner.EndOperation();
            }
        }
    }
}
