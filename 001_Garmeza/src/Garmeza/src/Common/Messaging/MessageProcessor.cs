/*
 * Drains a blocking queue of text messages, routes each by a key read from its JSON body to a
 * registered dispatcher, and sends the reply tagged with the message's request id. ProcessQueue
 * takes and parses messages; each is then handled on its own thread-pool task, so replies can go
 * out in any order and send and reportError may run concurrently. An unknown key or a failing
 * dispatcher produces an error reply with code 1; only dispatcher failures are also reported.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class MessageProcessor
{
    private CancellationToken cancellationToken;
    private ConcurrentDictionary<string, CallDispatcher<ServiceCommands, object>> dispatchers;
    private BlockingCollection<string> queue;
    private Action<string> send;
    private Action<string, Exception> reportError;

    public MessageProcessor(CancellationToken cancellationToken, ConcurrentDictionary<string, CallDispatcher<ServiceCommands, object>> dispatchers, BlockingCollection<string> queue, Action<string> send, Action<string, Exception> reportError)
    {
        this.cancellationToken = cancellationToken;
        this.dispatchers = dispatchers;
        this.queue = queue;
        this.send = send;
        this.reportError = reportError;
    }

    private Tuple<string, string> ParseMessage(string message)
    {
        // Field 0 is the request id and field 2 the JSON body; field 1 is not read here, and a
        // message with fewer than two '@' fails on fields[2].
        string[] fields = RecordSplitter.SplitFields(message);
        string requestId = fields[0];
        JsonSerializerSettings settings = new JsonSerializerSettings() { MaxDepth = 128 };
        // Only a JSON object yields a usable dictionary; any other body leaves it null and the
        // lookup below throws.
        IDictionary<string, JToken> body = JsonConvert.DeserializeObject<object>(fields[2], settings) as IDictionary<string, JToken>;
        string key = body[ResourceStrings.LookupString(-337270372)].ToObject<string>();
        return new Tuple<string, string>(requestId, key);
    }

    public void ProcessQueue()
    {
        while (true)
        {
            try
            {
                string payload = queue.Take(cancellationToken);
                // Checked again after Take so a message taken just as cancellation is requested is
                // dropped instead of dispatched.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                Tuple<string, string> parsed = ParseMessage(payload);
                string requestId = parsed.Item1;
                string key = parsed.Item2;
                // The task is not awaited, so the loop returns to the queue at once.
                Task.Run(() => HandleMessage(key, payload, requestId));
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                // A message that fails to parse is reported and skipped, with no reply, and the
                // loop keeps running.
                reportError(ResourceStrings.LookupString(-337270388), ex);
            }
        }
    }

    private void HandleMessage(string key, string payload, string requestId)
    {
        string result = null;
        try
        {
            CallDispatcher<ServiceCommands, object> dispatcher;
            if (dispatchers.TryGetValue(key, out dispatcher))
            {
                Tuple<string, string> response = dispatcher.InvokeEnvelope(payload, true);
                // A null response from the dispatcher means no reply is sent.
                if (response != null)
                {
                    result = response.Item2;
                }
            }
            else
            {
                Pair4<string, int> error = new Pair4<string, int>(ResourceStrings.LookupString(-337270470) + key + ResourceStrings.LookupString(-337373106), 1);
                result = JsonConvert.SerializeObject(error);
            }
        }
        catch (Exception ex)
        {
            Pair4<string, int> error = new Pair4<string, int>(ResourceStrings.LookupString(-337270402) + key + ResourceStrings.LookupString(-337373106), 1);
            result = JsonConvert.SerializeObject(error);
            reportError(error.Value, ex);
        }

        if (result == null)
        {
            return;
        }
        // The reply places the request id and the result between three looked-up pieces of text.
        string message = ResourceStrings.LookupString(-337270445) + requestId + ResourceStrings.LookupString(-337270462) + result + ResourceStrings.LookupString(-337270357);
        send(message);
    }
}
