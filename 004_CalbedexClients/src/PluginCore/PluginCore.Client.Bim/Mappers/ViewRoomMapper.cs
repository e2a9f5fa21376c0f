/*
 * Copies a room's name and unique identifier both ways between the internal ViewRoom model and the
 * CADClient generated type, returning null for a null room.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ViewRoomMapper
    {
        public static ViewRoom MapToInternal(this GeneratedClients.CADClient.ViewRoom viewRoom)
        {
            // Lets callers map optional rooms without a null check of their own.
            if (viewRoom == null)
            {
                return null;
            }
            return new ViewRoom
            {
                Name = viewRoom.Name,
                UniqueId = viewRoom.UniqueID,
            };
        }

        public static GeneratedClients.CADClient.ViewRoom MapToBimEntry(this ViewRoom viewRoom)
        {
            if (viewRoom == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.ViewRoom
            {
                Name = viewRoom.Name,
                UniqueID = viewRoom.UniqueId
            };
        }
    }
}
