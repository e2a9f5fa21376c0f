/*
 * Wraps a RemoteCallHandler built with the codec for both constructor arguments. It forwards each
 * call and repacks tuple results into value tuples.
 */
using System.Linq;

internal sealed class Translator<T0, T1> where T0: IKeyCodec<T1> {
private RemoteCallHandler<T0, T1> handler;

public Translator(T0 codec) {
this.handler = new RemoteCallHandler<T0, T1>(codec, codec);
}

public (string, string) Translate(T1 value) {
var result = handler.SerializeResult(value);
return (result.Item1, result.Item2);
}

public string Lookup(string key) {
return handler.ExtractPayload(key);
}

public T GetValue<T>(string key, string property) {
return handler.ReadProperty<T>(key, property);
}

public (string, string)? TryLookup(string key) {
var result = handler.DispatchRequest(key, false);
// A null result from DispatchRequest becomes a null tuple; otherwise its two items are copied out.
return (result != null) ? new (string, string)?((result.Item1, result.Item2)) : null;
}
}
