/*
 * Routes text requests made of three '@'-separated parts (a reply key, a method name, a JSON
 * payload) to a public method on the wrapped T0 object by reflection, and returns a key with a
 * JSON body that pairs a result with a ResponseStatus. DecodeRequest splits every request,
 * InvokeTarget binds JSON members to parameters by name and calls the method, and InvokeEnvelope
 * turns each failure into a status unless told to rethrow. All JSON work shares one settings
 * object whose error handler records converter failures on a static stack. InvokeEnvelope pops
 * that stack when writing the reply fails.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

internal sealed class CallDispatcher<T0, T1>
{
    /// <summary>
    /// After an error ocurred in a JSON converter, this stack
    /// contains its type and message.
    /// </summary>
    private static Stack<string> lastConverterException = new Stack<string>();

    private static readonly char[] splitSeparator = new[] { '@' };

    /// <summary>
    /// A request whose first part starts with this text gets no reply on success.
    /// </summary>
    private static readonly string staticContent = ResourceStrings.LookupString(-337292802);

    /// <summary>
    /// MaxDepth caps JSON nesting at 128 levels, and InvokeTarget reuses these settings so the same
    /// converters apply when arguments are bound.
    /// </summary>
    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        // Setup an error handler to catch and handle "inner" deserialization exceptions
        Error = new EventHandler<Newtonsoft.Json.Serialization.ErrorEventArgs>(OnError),
        ContractResolver = new RequiredDataMemberResolver(),
        MaxDepth = 128,
        Converters = new List<JsonConverter>
        {
            new SvFactory(),
            new SvIdParser(),
        },
    };

    private readonly T0 controller;
    /// <summary>
    /// Turns exceptions into the payload of error replies, and turns default(T1) into the key text
    /// of replies that do not echo the request's first part.
    /// </summary>
    private readonly IStringConverter<T1> factory;

    public CallDispatcher(T0 root, IStringConverter<T1> converter)
    {
        this.controller = root;
        this.factory = converter;
    }

    /// <summary>
    /// Serializer
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public System.Tuple<string, string> SerializeResult(T1 obj)
    {
        string item = JsonConvert.SerializeObject(
            new Pair3<T1, ResponseStatus>(obj, ResponseStatus.Success),
            settings);

        // The key comes from default(T1), not from obj, so every call gets the same key.
        return new System.Tuple<string, string>(this.factory.ConvertToText(default(T1)), item);
    }

    public string ExtractPayload(string encodedData)
    {
        return DecodeRequest(encodedData)[2];
    }

    public T ReadValue<T>(string encodedData, string memberName)
    {
        var parameterJObject = JsonConvert.DeserializeObject<IDictionary<string, JToken>>(DecodeRequest(encodedData)[2], settings);
        return parameterJObject[ResourceStrings.LookupString(-337292813)].Value<T>(memberName);
    }

    private static string[] DecodeRequest(string request)
    {
        // With a limit of 3, any further '@' stays in the payload, so "k@Run@{\"a\":\"x@y\"}"
        // gives "k", "Run" and the whole JSON, while "k@Run" gives two parts and is rejected.
        string[] requestParts = request.Split(splitSeparator, 3);

        if (requestParts.Length != 3)
            throw new XElementSerializer.InvalidValueException(ResourceStrings.LookupString(-337292836) + request);

        return requestParts;
    }

    public System.Tuple<string, string> InvokeEnvelope(string encodedData, bool rethrowExceptions)
    {
        string[] chunks;
        try
        {
            chunks = DecodeRequest(encodedData);
        }
        catch (XElementSerializer.InvalidValueException e)
        {
            // A malformed request never reaches invocation and is answered with InvalidRequest.
            if (rethrowExceptions)
                throw;
            return new System.Tuple<string, string>(this.factory.ConvertToText(default(T1)), JsonConvert.SerializeObject(
                new Pair3<T1, ResponseStatus>(this.factory.ConvertNullToEmpty(e), ResponseStatus.InvalidRequest),
                settings));
        }

        string method = chunks[0];
        string methodAndParams = chunks[1];
        string jsonParams = chunks[2];

        bool crossDomain = false;
        object execResult;
        ResponseStatus status;
        try
        {
            // JSON that is not an object makes the cast yield null, and indexing it then throws,
            // which ends up as Error.
            var parameterJObject = JsonConvert.DeserializeObject<object>(jsonParams, settings) as IDictionary<string, JToken>;
            // Set only after deserializing succeeds, so a payload that fails to parse always gets
            // a reply.
            crossDomain = method.StartsWith(staticContent);
            execResult = InvokeTarget(methodAndParams, parameterJObject[ResourceStrings.LookupString(-337292813)]);
            status = ResponseStatus.Success;
        }
        catch (Exception e)
        {
            if (rethrowExceptions)
                throw;

            // Type tests map known exceptions to their own statuses, and anything else becomes
            // Error.
            if (e is MethodNotFoundException)
                status = ResponseStatus.MethodNotFound;
            else if (e is XElementSerializer.RequiredValueException)
                status = ResponseStatus.ParameterMissing;
            else if (e is XElementSerializer.InvalidValueException)
                status = ResponseStatus.InvalidRequest;
            else
                status = ResponseStatus.Error;

            execResult = this.factory.ConvertNullToEmpty(e);
        }

        string chunk = string.Empty;
        try
        {
            chunk = JsonConvert.SerializeObject(
                new Pair3<object, ResponseStatus>(execResult, status),
                settings);
        }
        catch (Exception e2)
        {
            if (rethrowExceptions)
                throw;

            object error = e2;
            // OnError pushes a "type and message" text before throwing its wrapper, so the popped
            // text names the converter's own failure.
            if (lastConverterException.Any())
                error = lastConverterException.Pop();

            return new System.Tuple<string, string>(factory.ConvertToText(default(T1)), JsonConvert.SerializeObject(
                    new Pair3<T1, ResponseStatus>(factory.ConvertNullToEmpty(error), ResponseStatus.Error),
                    settings));
        }

        if (crossDomain)
        {
            // For such requests only failures are answered, and a null return means there is
            // nothing to send.
            if (status != ResponseStatus.Success)
                return new System.Tuple<string, string>(factory.ConvertToText(default(T1)), chunk);

            return null;
        }

        return new System.Tuple<string, string>(method, chunk);
    }

    internal object InvokeTarget(string actionName, JToken jsonParams)
    {
        T0 root = this.controller;
        List<object> callParams = new List<object>();

        // GetMethod matches the exact name among public methods, so a name used by several
        // overloads throws AmbiguousMatchException, which is reported as Error.
        MethodInfo mi = root.GetType().GetMethod(actionName);

        if (mi == null)
        {
            throw new MethodNotFoundException(ResourceStrings.LookupString(-337293199) + actionName);
        }

        JsonSerializer serializer = JsonSerializer.Create(settings);
        foreach (var methodParameter in mi.GetParameters())
        {
            // A JSON member missing from the object yields null and falls through to the default
            // or required-parameter checks.
            var result = jsonParams[methodParameter.Name];
            if (result != null)
            {
                try
                {
                    callParams.Add(result.ToObject(methodParameter.ParameterType, serializer));
                }
                catch (Exception e)
                {
                    // A conversion failure is rethrown as InvalidValueException, which
                    // InvokeEnvelope reports as InvalidRequest.
                    throw new XElementSerializer.InvalidValueException(string.Format(ResourceStrings.LookupString(-337293223), result, methodParameter.ParameterType, e.Message));
                }
            }
            else if (methodParameter.HasDefaultValue)
            {
                callParams.Add(methodParameter.DefaultValue);
            }
            else
            {
                // A missing argument with no default becomes ParameterMissing.
                throw new XElementSerializer.RequiredValueException(ResourceStrings.LookupString(-337293141) + actionName + ResourceStrings.LookupString(-337372626) + methodParameter.Name);
            }
        }

        try
        {
            return mi.Invoke(root, callParams.ToArray());
        }
        catch (TargetInvocationException e)
        {
            if (e.InnerException != null)
            {
                // Rethrows the target's own exception with its stack, so InvokeEnvelope maps its
                // real type to a status instead of seeing the reflection wrapper.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }

            throw;
        }
    }

    /// <summary>
    /// Method to capture any error that happens while inflate or deflate a JSON object.
    /// Save this error into a "static" field on this class, then rethrow it.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private static void OnError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args)
    {
        var ex = args.ErrorContext.Error;
        if (ex is OutOfMemoryException)
        {
            args.ErrorContext.Handled = false;
        }

        // The recorded text is always pushed, and the throw that follows always ends the current
        // serialization.
        lastConverterException.Push(args.ErrorContext.Error.GetType().Name + ResourceStrings.LookupString(-337293271) + args.ErrorContext.Error.Message);
        throw new Exception(ResourceStrings.LookupString(-337293312) + args.ErrorContext.Error.GetType().Name + ResourceStrings.LookupString(-337293271) + args.ErrorContext.Error.Message);
    }
}
