namespace PririLorExport
{
    public sealed partial class ViewerHost
    {
        private sealed partial class ServiceRequest<TClientService>
        {
            /// <summary> Runs the callback with the page's client service of this type (RunServiceAction starts it on its own thread). </summary>
            internal void Run()
            {
                Callback(Owner.documentView.GetServiceAsync<TClientService>().GetAwaiter().GetResult());
            }
        }
    }
}
