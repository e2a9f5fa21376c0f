/*
 * Builds a file client on the base client, pointed at the options' service URL and holding a
 * PluginWebApi made from the same options.
 */
using System.Net.Http;
using Calbedex.Plugins.Core.Upload.RPC.Models;


internal sealed class PluginWebFileClient : ClientBase
{
    private readonly PluginWebApi _api;

    #region [Cstr]

    public PluginWebFileClient(HttpClient client, ClientOptions options)
        : base(options.GetServiceUrl(), client)
    {
        _api = new PluginWebApi(options);
    }

    #endregion
}
