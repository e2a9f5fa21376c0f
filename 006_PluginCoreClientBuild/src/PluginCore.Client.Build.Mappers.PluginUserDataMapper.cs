/*
 * Builds the client PluginUserData from either of two sources: the generated PririLor service
 * client's user data or the box API's GetUserDataResponse. Both overloads return null for null
 * input and copy the same two values.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Shared.RPC;
using PluginsBoxApi.Entities;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class PluginUserDataMapper
    {
        internal static PluginUserData MapToInternal(this GeneratedClients.PririLorServiceClient.PluginUserData userData)
        {
            if (userData == null)
            {
                return null;
            }

            return new PluginUserData
            {
                LastLogProjectOpen = userData.LastLogProjectOpen,
                LatestProjectId = userData.LatestProjectID
            };
        }

        /// <summary>
        /// Unlike the generated-client overload, which assigns LatestProjectID directly, this one
        /// explicitly casts the response's LatestProjectID to RPC_ID?.
        /// </summary>
        internal static PluginUserData MapToInternal(this GetUserDataResponse userData)
        {
            if (userData == null)
            {
                return null;
            }

            return new PluginUserData
            {
                LastLogProjectOpen = userData.LastLogProjectOpen,
                LatestProjectId = (RPC_ID?) userData.LatestProjectID
            };
        }
    }
}
