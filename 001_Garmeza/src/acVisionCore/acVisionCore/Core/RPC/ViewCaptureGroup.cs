/*
 * Names a capture group and holds its numeric ID.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class ViewCaptureGroup
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
