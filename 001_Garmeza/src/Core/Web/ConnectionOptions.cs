/*
 * Connection options: error callback, optional secure flag and server URI.
 */
using System;

public struct ConnectionOptions {
    public Action<string, Exception> ErrorCallback;
    public bool? IsSecure;
    public Uri ServerUri;
}
