/*
 * Times each XML request of the remote client. It then reports the base address, the request's
 * root element name and the elapsed time to static callbacks shared by all instances.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml.Linq;

internal class TimedOperation : RemoteXmlClient {
    public static Action<string, string, double> OnTimed;
    public static Action<MethodBase, Exception, string> OnError;

    protected TimedOperation(string baseAddress, bool useHttpClient) : base(baseAddress, null, useHttpClient) {
    }

    protected override XElement ExecuteRequest(RemoteXmlClient.RequestDescriptor request) {
        Stopwatch stopwatch = Stopwatch.StartNew();
        try {
            return base.ExecuteRequest(request);
        } finally {
            // Runs in finally, so timing is reported even when the request throws, in whole
            // milliseconds.
            stopwatch.Stop();
            try {
                OnTimed?.Invoke(GetBaseAddress(), request.Element.Name.ToString(), stopwatch.ElapsedMilliseconds);
            } catch (Exception ex) {
                // With no OnError set, the wrapped exception thrown here replaces any exception
                // already leaving the request.
                if (OnError == null) {
                    throw new ArgumentException(ResourceStrings.LookupString(-337284841), ex);
                }
                OnError(MethodBase.GetCurrentMethod(), ex, ResourceStrings.LookupString(-337284815));
            }
        }
    }
}
