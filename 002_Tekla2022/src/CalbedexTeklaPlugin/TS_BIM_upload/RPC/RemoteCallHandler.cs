/*
 * Routes text messages of the form id@method@payload to public methods of a wrapped target object
 * by reflection and returns a pair of reply key and JSON reply. DispatchRequest splits the
 * message, reads an arguments object from the payload JSON under a fixed key, and has InvokeMethod
 * bind its tokens to parameters by name. It then serializes the result together with a
 * ResponseStatus. Unless rethrow is set, failures become status codes instead of exceptions.
 * Serializer errors go through OnSerializationError, which records messages on a static stack that
 * every instance of the same closed generic type shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

internal sealed class RemoteCallHandler<TTarget, TKey>
{
    #region Fields

    /// <summary>
    /// Pushed by OnSerializationError and popped only when DispatchRequest fails to serialize a
    /// reply, so entries pushed on other paths remain.
    /// </summary>
    private static Stack<string> _errors;
    /// <summary>
    /// Split caps the result at three parts, so the payload may contain '@' itself:
    /// "7@Add@{\"s\":\"a@b\"}" gives "7", "Add" and the whole JSON.
    /// </summary>
    private static readonly char[] Separator;
    private static readonly string EventPrefix;
    /// <summary>
    /// Every serialize and deserialize call here uses these settings, including the serializer
    /// InvokeMethod builds for parameter conversion, so all errors pass through
    /// OnSerializationError.
    /// </summary>
    private static readonly JsonSerializerSettings Settings;
    private readonly TTarget _target;
    private readonly IKeyCodec<TKey> _codec;

    #endregion

    #region Constructors

    static RemoteCallHandler()
    {
        _errors = new Stack<string>();
        Separator = new char[] { '@' };
        EventPrefix = StringPool.GetString(744463089);
        JsonContractResolver resolver = new JsonContractResolver();
        Settings = new JsonSerializerSettings
        {
            Error = OnSerializationError,
            ContractResolver = resolver,
            MaxDepth = 128,
            Converters = new List<JsonConverter> { new ResultLoader(), new KeyParser() }
        };
    }

    public RemoteCallHandler(TTarget target, IKeyCodec<TKey> codec)
    {
        _target = target;
        _codec = codec;
    }

    #endregion

    #region Methods

    public Tuple<string, string> SerializeResult(TKey result)
    {
        string json = JsonConvert.SerializeObject(new Pair4<TKey, ResponseStatus>(result, ResponseStatus.Success), Settings);
        // The first item is the codec's encoding of the default key, not an id taken from a
        // message.
        return new Tuple<string, string>(_codec.Serialize(default(TKey)), json);
    }

    public string ExtractPayload(string message)
    {
        // Split throws InvalidRequestException when the message has fewer than three parts.
        return Split(message)[2];
    }

    public T ReadProperty<T>(string message, string key)
    {
        // The payload must be a JSON object holding the arguments under a fixed key, and the named
        // property is converted to T.
        JToken arguments = JsonConvert.DeserializeObject<IDictionary<string, JToken>>(Split(message)[2], Settings)[StringPool.GetString(744463074)];
        return arguments.Value<T>(key);
    }

    private static string[] Split(string message)
    {
        string[] parts = message.Split(Separator, 3);
        // "7@Add" yields two parts and an empty message yields one, so both throw.
        if (parts.Length != 3)
        {
            throw new ConfigSerializer.InvalidRequestException(StringPool.GetString(744463123) + message);
        }

        return parts;
    }

    public Tuple<string, string> DispatchRequest(string message, bool rethrow)
    {
        string[] parts;
        try
        {
            parts = Split(message);
        }
        catch (ConfigSerializer.InvalidRequestException ex)
        {
            if (rethrow)
            {
                throw;
            }

            // The message could not be split, so no request id is known and the reply goes under
            // the default key.
            Pair4<TKey, ResponseStatus> failure = new Pair4<TKey, ResponseStatus>(_codec.Deserialize(ex), ResponseStatus.InvalidRequest);
            return new Tuple<string, string>(_codec.Serialize(default(TKey)), JsonConvert.SerializeObject(failure, Settings));
        }

        string requestId = parts[0];
        string methodName = parts[1];
        string payload = parts[2];
        bool isEvent = false;
        object result;
        ResponseStatus status;
        try
        {
            // A payload that is not a JSON object yields null here, and indexing it then fails,
            // which ends in Error status.
            IDictionary<string, JToken> arguments = JsonConvert.DeserializeObject<object>(payload, Settings) as IDictionary<string, JToken>;
            // This is set before invocation, so a failed call is still treated as an event below.
            isEvent = requestId.StartsWith(EventPrefix);
            result = InvokeMethod(methodName, arguments[StringPool.GetString(744463074)]);
            status = ResponseStatus.Success;
        }
        catch (Exception ex)
        {
            if (rethrow)
            {
                throw;
            }

            // Only these three exception types get a specific status; anything else, including
            // errors thrown by the target method, maps to Error.
            if (ex is MethodNotFoundException)
            {
                status = ResponseStatus.MethodNotFound;
            }
            else if (ex is ConfigSerializer.MissingArgumentException)
            {
                status = ResponseStatus.MissingParameter;
            }
            else if (ex is ConfigSerializer.InvalidRequestException)
            {
                status = ResponseStatus.InvalidRequest;
            }
            else
            {
                status = ResponseStatus.Error;
            }

            result = _codec.Deserialize(ex);
        }

        string json = string.Empty;
        try
        {
            json = JsonConvert.SerializeObject(new Pair4<object, ResponseStatus>(result, status), Settings);
        }
        catch (Exception ex)
        {
            if (rethrow)
            {
                throw;
            }

            // The caught exception is the generic one thrown by OnSerializationError, so the
            // pushed message, which carries the original type name, is preferred.
            object error = _errors.Any() ? (object)_errors.Pop() : ex;
            Pair4<TKey, ResponseStatus> failure = new Pair4<TKey, ResponseStatus>(_codec.Deserialize(error), ResponseStatus.Error);
            return new Tuple<string, string>(_codec.Serialize(default(TKey)), JsonConvert.SerializeObject(failure, Settings));
        }

        // A successful event gets no reply (null), and a failed event replies under the default
        // key rather than echoing its id.
        if (isEvent)
        {
            if (status != ResponseStatus.Success)
            {
                return new Tuple<string, string>(_codec.Serialize(default(TKey)), json);
            }

            return null;
        }

        return new Tuple<string, string>(requestId, json);
    }

    /// <summary>
    /// Any serializer error is recorded as "TypeName&lt;separator&gt;Message" and then aborts the
    /// current operation by throwing.
    /// </summary>
    private static void OnSerializationError(object sender, ErrorEventArgs e)
    {
        if (e.ErrorContext.Error is OutOfMemoryException)
        {
            e.ErrorContext.Handled = false;
        }

        _errors.Push(e.ErrorContext.Error.GetType().Name + StringPool.GetString(744463196) + e.ErrorContext.Error.Message);
        throw new Exception(StringPool.GetString(744463223) + e.ErrorContext.Error.GetType().Name
            + StringPool.GetString(744463196) + e.ErrorContext.Error.Message);
    }

    internal object InvokeMethod(string methodName, JToken arguments)
    {
        TTarget target = _target;
        List<object> values = new List<object>();
        // Lookup is by name only, so an overloaded name makes GetMethod throw
        // AmbiguousMatchException, which DispatchRequest reports as Error.
        MethodInfo method = target.GetType().GetMethod(methodName);
        if (method == null)
        {
            throw new MethodNotFoundException(StringPool.GetString(744463204) + methodName);
        }

        JsonSerializer serializer = JsonSerializer.Create(Settings);
        // Parameters are filled in declaration order, so the array passed to Invoke lines up with
        // the signature.
        foreach (ParameterInfo parameter in method.GetParameters())
        {
            JToken token = arguments[parameter.Name];
            if (token != null)
            {
                try
                {
                    values.Add(token.ToObject(parameter.ParameterType, serializer));
                }
                catch (Exception ex)
                {
                    // A conversion failure becomes InvalidRequest with the token, the target type
                    // and the inner message.
                    throw new ConfigSerializer.InvalidRequestException(string.Format(StringPool.GetString(744463244),
                        token, parameter.ParameterType, ex.Message));
                }
            }
            else if (parameter.HasDefaultValue)
            {
                values.Add(parameter.DefaultValue);
            }
            else
            {
                throw new ConfigSerializer.MissingArgumentException(StringPool.GetString(744463322) + methodName
                    + StringPool.GetString(744411404) + parameter.Name);
            }
        }

        try
        {
            return method.Invoke(target, values.ToArray());
        }
        catch (TargetInvocationException ex)
        {
            if (ex.InnerException == null)
            {
                throw;
            }

            // This rethrows the method's own exception with its stack trace, so DispatchRequest
            // maps its real type; for example, a MissingArgumentException thrown by the target
            // gives MissingParameter.
            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            throw;
        }
    }

    #endregion
}
