/*
 * Carries the title, body and transparency flag for an error overlay.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_ErrorOverlayParams
    {
        public string Title;

        public string Body;

        public bool IsTransparencyOverlay;

        /// <summary>
        /// Transparency is off unless the caller passes true.
        /// </summary>
        public PluginWeb_ErrorOverlayParams(string title, string body, bool isTransparencyOverlay = false)
        {
            this.Title = title;
            this.Body = body;
            this.IsTransparencyOverlay = isTransparencyOverlay;
        }
    }
}
