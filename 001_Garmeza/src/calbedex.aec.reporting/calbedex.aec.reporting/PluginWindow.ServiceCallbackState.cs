namespace PririLorExport
{
    public partial class PluginWindow
    {
        private sealed partial class ServiceCallbackState<ClientServiceType>
        {
            /// <summary> Runs the callback with the page's client service of this type (UseService starts it on its own thread). </summary>
            internal void qki()
            {
                Callback(owner.host.GetServiceAsync<ClientServiceType>().GetAwaiter().GetResult());
            }
        }
    }
}
