using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

/// <summary>
///     Base Class to handle code execution between multiple threads
/// </summary>
public abstract class
    RemoteServiceClient
{
    private bool _isAlreadyLocked;

    private BlockingCollection<InvocationRecord> _queueExecution;
    private BlockingCollection<ExportPaths> _queueResult;

    public abstract string ClientServiceNamespace { get; }

    private TimeSpan _timeOut = TimeSpan.FromMinutes(5);

    internal void Initialize(BlockingCollection<InvocationRecord> execution,
        BlockingCollection<ExportPaths> queue)
    {
        if (_isAlreadyLocked)
            throw new Exception("Queues cannot be set twice!");

        _queueExecution = execution;
        _queueResult = queue;

        _isAlreadyLocked = true;
    }

    private string GetNextUUIDAsStr()
    {
        return Guid.NewGuid().ToString().Substring(0, 10);
    }

    protected ReturnType CallRemote<ReturnType>(MethodBase caller,
        object[] parameters)
    {
        //generate a unique id for this call
        var currentID = GetNextUUIDAsStr();

        //send the request
        _queueExecution.Add(new InvocationRecord
            { ClientServiceNamespace = ClientServiceNamespace, MethodName = currentID, Method = caller, Arguments = parameters, IsAsync = false });

        //wait for the response
        if (_queueResult.TryTake(out var result, _timeOut))
        {
            //the UUID check is a cheap way to validate the sanity of the response

                //parse to a generic JObject
                var comProjCall = Newtonsoft.Json.Linq.JObject.Parse(result.Extension);
                if (currentID != result.Path)
                    throw new Exception("Parallel execution error value!");

                //the return value of the function name
                var val = comProjCall.Value<Newtonsoft.Json.Linq.JToken>("ResultValue").ToObject<ReturnType>();
                var exceptionString = comProjCall.Value<Newtonsoft.Json.Linq.JToken>("ExceptionString").ToObject<string>();

                //throw an exception
                if (val == null && exceptionString != null)
                    throw new Exception("Exception on the server while executing: " + caller.Name + " \n Message: " + exceptionString + "\r\n\r\n Parameters: ");
            
            //val can be null if the object we wanted from remote was already cached...
            if (val != null)
                return val;

            return default(ReturnType);
        }
        //waiting for longer than TimeOut - suggest, that remote did not execute our query at all
        throw new TimeoutException(
            string.Format("Timeout running {0}.  {1} seconds.", caller.Name, _timeOut.TotalSeconds));
    }

    protected void NotifyRemote(MethodBase caller, object[] parameters)
    {
        //generate a unique id for this call
        var currentID = GetNextUUIDAsStr();

        //send the request
        _queueExecution.Add(new InvocationRecord
            { ClientServiceNamespace = ClientServiceNamespace, MethodName = currentID, Method = caller, Arguments = parameters, IsAsync = true });
    }
}
