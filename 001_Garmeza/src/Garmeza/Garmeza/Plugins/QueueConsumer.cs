/*
 * Drains a shared blocking queue of invocation records on the calling thread and turns each one
 * into a log line. The line holds the type, the method names and the arguments as camelCase JSON
 * with the custom converters. The loop runs until the cancellation token fires. Failures on any
 * single record are reported through the error callback, and the loop keeps going.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

internal sealed class QueueConsumer
{
    private CancellationToken _cancellationToken;
    private BlockingCollection<InvocationRecord> _queue;
    private Action<string> _log;
    private Action<string, Exception> _logError;

    public QueueConsumer(CancellationToken cancellationToken, BlockingCollection<InvocationRecord> queue, Action<string> log, Action<string, Exception> logError)
    {
        _cancellationToken = cancellationToken;
        _queue = queue;
        _log = log;
        _logError = logError;
    }

    public void Consume()
    {
        // A thread's Name can be set only once, so calling Consume a second time on the same
        // thread throws before the loop starts.
        Thread.CurrentThread.Name = ResourceStrings.LookupString(-337269755);
        while (true)
        {
            try
            {
                // Take blocks until an item arrives or the token is cancelled; cancellation
                // surfaces as OperationCanceledException and ends the loop below.
                InvocationRecord record = _queue.Take(_cancellationToken);
                // This covers cancellation that arrives just after an item was taken; that record
                // is dropped without being logged.
                if (_cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                string argumentsJson = JsonConvert.SerializeObject(record.Arguments, new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                    MaxDepth = 128,
                    Converters = new List<JsonConverter> { new SvFactory(), new SvIdParser() }
                });
                string methodName = SchemaTypeFactory.ResolvePropertyName(record.Method.Name, true);

                string message = string.Concat(new[]
                {
                    ResourceStrings.LookupString(-337269653),
                    record.TypeName,
                    ResourceStrings.LookupString(-337269694),
                    record.MethodName,
                    ResourceStrings.LookupString(-337332276),
                    methodName,
                    ResourceStrings.LookupString(-337269587),
                    argumentsJson,
                    ResourceStrings.LookupString(-337269610),
                    record.IsCompleted ? ResourceStrings.LookupString(-337302338) : ResourceStrings.LookupString(-337291196),
                    ResourceStrings.LookupString(-337355855)
                });
                _log(message);
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                // Serialization, name-resolution or logging failures land here; the record is
                // skipped and the next Take follows.
                _logError(ResourceStrings.LookupString(-337269624), ex);
            }
        }
    }
}
