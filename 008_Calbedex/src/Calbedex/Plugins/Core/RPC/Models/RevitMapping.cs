/*
 * Pairs an FM match name with a Revit parameter name; FmMetaData keeps a list of these as
 * RoomMappings.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class RevitFmRoomMapping
    {
        public string CalbedexFmMatchName;
        public string RevitParameterName;
    }
}
