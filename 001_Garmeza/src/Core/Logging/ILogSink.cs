/*
 * Logging sink holding an error handler, a message handler and a log path, plus named key-value
 * pairs looked up by key or created through a supplied factory when missing.
 */
using System;

internal interface ILogSink {
    Action<string, Exception> GetErrorHandler();

    void SetErrorHandler(Action<string, Exception> handler);

    Action<string> GetMessageHandler();

    void SetMessageHandler(Action<string> handler);

    string GetLogPath();

    void SetLogPath(string path);

    NamedPair GetNamedPair(string key);

    NamedPair GetOrAddPair(string key, string value, Func<string, string, NamedPair> create);

    string GetPairKey(NamedPair pair);
}
