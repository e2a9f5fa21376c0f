/*
 * Converts version check responses between both generated client namespaces and the internal
 * model. The two MapToInternal overloads accept either namespace's ResponseVersionInfo.
 * MapToCommitFlow produces the CadPluginsClient type and MapToBimEntry produces the CADClient
 * type. All four methods copy the same three properties, VersionValid, NewVersionAvailable and
 * ExtraInformation, and return null for a null input.
 */
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using CADClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Models = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ResponseVersionInfoMapper
    {
        /// <summary>
        /// A null input returns null rather than throwing. Since extension methods can be invoked
        /// on a null reference, callers may write response.MapToInternal() without a prior null
        /// check.
        /// </summary>
        public static Models.ResponseVersionInfo MapToInternal(this CadPluginsClient.ResponseVersionInfo responseVersionInfo)
        {
            if (responseVersionInfo == null)
            {
                return null;
            }
            var mappedObject = new Models.ResponseVersionInfo()
            {
                VersionValid = responseVersionInfo.VersionValid,
                NewVersionAvailable = responseVersionInfo.NewVersionAvailable,
                ExtraInformation = responseVersionInfo.ExtraInformation,
            };
            return mappedObject;
        }

        /// <summary>
        /// Same copy as the overload above. The compiler chooses this overload when the argument's
        /// static type is the CADClient class.
        /// </summary>
        public static Models.ResponseVersionInfo MapToInternal(this CADClient.ResponseVersionInfo responseVersionInfo)
        {
            if (responseVersionInfo == null)
            {
                return null;
            }
            var mappedObject = new Models.ResponseVersionInfo()
            {
                VersionValid = responseVersionInfo.VersionValid,
                NewVersionAvailable = responseVersionInfo.NewVersionAvailable,
                ExtraInformation = responseVersionInfo.ExtraInformation,
            };
            return mappedObject;
        }

        /// <summary>
        /// Writes the CadPluginsClient shape, matching the first MapToInternal overload so the two
        /// form a round trip.
        /// </summary>
        public static CadPluginsClient.ResponseVersionInfo MapToCommitFlow(this Models.ResponseVersionInfo responseVersionInfo)
        {
            if (responseVersionInfo == null)
            {
                return null;
            }
            var mappedObject = new CadPluginsClient.ResponseVersionInfo()
            {
                VersionValid = responseVersionInfo.VersionValid,
                NewVersionAvailable = responseVersionInfo.NewVersionAvailable,
                ExtraInformation = responseVersionInfo.ExtraInformation,
            };
            return mappedObject;
        }

        /// <summary>
        /// Writes the CADClient shape. A property added to the response types must be added to all
        /// four methods, or it is silently dropped in that direction.
        /// </summary>
        public static CADClient.ResponseVersionInfo MapToBimEntry(this Models.ResponseVersionInfo responseVersionInfo)
        {
            if (responseVersionInfo == null)
            {
                return null;
            }
            var mappedObject = new CADClient.ResponseVersionInfo()
            {
                VersionValid = responseVersionInfo.VersionValid,
                NewVersionAvailable = responseVersionInfo.NewVersionAvailable,
                ExtraInformation = responseVersionInfo.ExtraInformation,
            };
            return mappedObject;
        }
    }
}
