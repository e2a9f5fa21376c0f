/*
 * Drains a blocking queue of raw socket messages and answers each one on a worker task. For every
 * message it reads the session id and a call key from the JSON payload. It looks the key up in the
 * shared call-context map, dispatches the request there, and sends back a JSON envelope tagged
 * with the session id. Unknown keys and dispatch exceptions produce an error payload instead. The
 * loop stops once the cancellation token is cancelled.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class QueueProcessor
{
    CancellationToken _cancellationToken;
    ConcurrentDictionary<string, RemoteCallHandler<ServiceCommands, object>> _callContexts;
    BlockingCollection<string> _socketResponseQueue;
    Action<string> _sendMessage;
    Action<string, Exception> _logException;

    public QueueProcessor(CancellationToken cancellationToken,
        ConcurrentDictionary<string, RemoteCallHandler<ServiceCommands, object>> callContexts,
        BlockingCollection<string> socketResponseQueue,
        Action<string> sendMessage,
        Action<string, Exception> logException)
    {
        _cancellationToken = cancellationToken;
        _callContexts = callContexts;
        _socketResponseQueue = socketResponseQueue;
        _sendMessage = sendMessage;
        _logException = logException;
    }

    /// <summary>
    /// Expects at least three parts, with the session id first and a JSON object third. An object
    /// deserialized as object comes back as a JObject, which the cast accepts; any other JSON shape
    /// makes the cast yield null.
    /// </summary>
    Tuple<string, string> GetCallId(string request)
    {
        string[] parts = SocketMessage.Split(request);
        string sessionId = parts[0];
        IDictionary<string, JToken> payload = JsonConvert.DeserializeObject<object>(parts[2], new JsonSerializerSettings { MaxDepth = 128 }) as IDictionary<string, JToken>;
        string key = payload[StringPool.GetString(744448723)].ToObject<string>();
        return new Tuple<string, string>(sessionId, key);
    }

    public void ProcessQueue()
    {
        while (true)
        {
            try
            {
                // Take blocks until a message arrives; if the token is cancelled it throws
                // OperationCanceledException, which ends the loop.
                string request = _socketResponseQueue.Take(_cancellationToken);
                if (_cancellationToken.IsCancellationRequested)
                    break;

                Tuple<string, string> callIdAndRequestType = GetCallId(request);
                string sessionId = callIdAndRequestType.Item1;
                string key = callIdAndRequestType.Item2;

                // Each request runs on its own pool task, so replies may go out in a different
                // order and the send delegate may be called concurrently.
                Task.Run(() =>
               {
                   string response = null;
                   try
                   {
                       RemoteCallHandler<ServiceCommands, object> callContext;
                       if (_callContexts.TryGetValue(key, out callContext))
                       {
                           Tuple<string, string> callContextResponse = callContext.DispatchRequest(request, true);
                           if (callContextResponse != null)
                               response = callContextResponse.Item2;
                       }
                       else
                       {
                           Pair3<string, int> message = new Pair3<string, int>("Unknown response: " + key + StringPool.GetString(744412012), 1);
                           response = JsonConvert.SerializeObject(message);
                       }
                   }
                   catch (Exception exception)
                   {
                       Pair3<string, int> message = new Pair3<string, int>("Unknown error: " + key + StringPool.GetString(744412012), 1);
                       response = JsonConvert.SerializeObject(message);
                       _logException(message.value, exception);
                   }

                   // Nothing is sent when the context returned null or a null reply.
                   if (response == null)
                       return;
                   // The reply text is embedded as raw JSON rather than as a string, so it must
                   // already be valid JSON.
                   string fullResponse = $"{{ \"messageType\": \"{sessionId}\", \"payload\": {response} }}";
                   _sendMessage(fullResponse);
               });
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception exception)
            {
                // A message that fails to parse is logged, and the loop moves on to the next one.
                _logException("Error in QueueProcessor: ", exception);
            }
        }
    }
}
