/// <summary>
/// Wraps a CallDispatcher built with the same instance passed as both of its constructor arguments,
/// and forwards each call to it. Name lookups are reshaped from the dispatcher's Item1/Item2
/// results into plain string pairs. TryGetNames passes false to InvokeEnvelope and returns null
/// when the dispatcher does.
/// </summary>
internal sealed class TupleAdapter<
    TInstance,
    TAnchorKey>
    where TInstance : IStringConverter<TAnchorKey>
{
    private readonly CallDispatcher<
        TInstance,
        TAnchorKey>
    _resolver;

    public TupleAdapter(
        TInstance instance)
    {
        _resolver =
            new(
                instance,
                instance);
    }

    public (
        string,
        string)
    GetNames(
        TAnchorKey anchorKey)
    {
        var result =
            _resolver.SerializeResult(
                anchorKey);

        // Copies the two members into a value tuple so callers don't depend on the dispatcher's
        // result type.
        return (
            result.Item1,
            result.Item2);
    }

    public string
    GetText(
        string languageCode)
    {
        return
            _resolver.ExtractPayload(
                languageCode);
    }

    public TReturnType GetTyped<
        TReturnType>(
        string modelIdentifier,
        string tagName)
    {
        var result =
            _resolver
                .ReadValue<TReturnType>(
                    modelIdentifier,
                    tagName);

        return result;
    }

    public (
        string,
        string)?
    TryGetNames(
        string entryId)
    {
        var result =
            _resolver.InvokeEnvelope(
                entryId,
                false);

        // A null result from the dispatcher means no entry was found, and it is passed on as a
        // null tuple.
        if (result !=
            null)
        {
            return (
                result.Item1,
                result.Item2);
        }

        return null;
    }
}
