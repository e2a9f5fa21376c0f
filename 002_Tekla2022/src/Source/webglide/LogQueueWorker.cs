/*
 * Takes InvocationRecord items from a shared BlockingCollection and reports each one as a verbose
 * log line. The owner supplies the collection, a cancellation token and two print callbacks, while
 * ProcessQueue blocks and waits for records. Each record's arguments are serialized to camel-cased
 * JSON and printed together with its type, method, derived key and async flag. The loop ends only
 * on cancellation; any other failure goes to the error callback, and the next record is taken.
 */
#region Using directives
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
#endregion

internal sealed class LogQueueWorker
{
    private CancellationToken _cancellationToken;
    private BlockingCollection<InvocationRecord> _packets;
    private readonly Action<string> _printVerbose;
    private readonly Action<string, Exception> _printError;

    public LogQueueWorker(
        CancellationToken cancellationToken,
        BlockingCollection<InvocationRecord> packets,
        Action<string> printVerbose,
        Action<string, Exception> printError)
    {
        this._cancellationToken = cancellationToken;
        this._packets = packets;
        this._printVerbose = printVerbose;
        this._printError = printError;
    }

    public void ProcessQueue()
    {
        InvocationRecord package = default;
        Thread.CurrentThread.Name = "BackgroundSender";
        while (true)
        {
            try
            {
                // Take blocks until a record arrives or the token is cancelled. Cancellation
                // throws OperationCanceledException, which the catch below uses to end the loop.
                InvocationRecord item = this._packets.Take(this._cancellationToken);
                package = item;

                // A record taken just as cancellation is requested is dropped without being
                // printed.
                if (this._cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // A serialization failure lands in the general catch, so that record is reported
                // as an error and skipped while the loop keeps running.
                var arguments = JsonConvert.SerializeObject(
                    package.Arguments,
                    new JsonSerializerSettings
                    {
                        ContractResolver = new CamelCasePropertyNamesContractResolver(),
                        MaxDepth = 128,
                        Converters = new List<JsonConverter> { new ResultLoader(), new KeyParser() }
                    });

                var methodKey = NameFormatter.ToCamelCase(package.Method.Name, true);

                this._printVerbose(
                    "Queued call: " + package.TypeName +
                    "." + package.MethodName +
                    " as " + methodKey +
                    " with arguments " + arguments +
                    ", async: " + (package.IsAsync ? "yes" : "no") +
                    ".");
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception e)
            {
                this._printError("Error in BackgroundSender service.", e);
            }
        }
    }
}
