/*
 * Translates building processing states between the internal Models.Status enum and two generated
 * BuildingStatusEnum types: one from CadPluginsClient, and one imported unqualified from CADClient
 * through the using static directive. Each method is a name-for-name switch over the same eight
 * states, so the numeric values of the enums never need to match. Any value the switch does not
 * list, such as a number cast to the enum, falls through to UnknownEnumMappingException instead of
 * being passed on. Adding a state to any of the enums therefore needs a new case in each affected
 * method, or the mapping fails at run time rather than at compile time.
 */
using static Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class StatusMapper
    {
        /// <summary>
        /// CadPluginsClient source. InvalidValue is a named member and is mapped like any other
        /// state rather than treated as an error.
        /// </summary>
        public static Models.Status MapToInternal(this GeneratedClients.CadPluginsClient.BuildingStatusEnum buildingStatus)
        {
            switch (buildingStatus)
            {
                case GeneratedClients.CadPluginsClient.BuildingStatusEnum.InvalidValue:
                    return Models.Status.InvalidValue;
                case GeneratedClients.CadPluginsClient.BuildingStatusEnum.Empty:
                    return Models.Status.Empty;
                case GeneratedClients.CadPluginsClient.BuildingStatusEnum.ProcessingModels:
                    return Models.Status.ProcessingModels;
                case GeneratedClients.CadPluginsClient.BuildingStatusEnum.ProcessingPreview:
                    return Models.Status.ProcessingPreview;
                case GeneratedClients.CadPluginsClient.BuildingStatusEnum.AwaitingAcceptance:
                    return Models.Status.AwaitingAcceptance;
                case GeneratedClients.CadPluginsClient.BuildingStatusEnum.ProcessingFull:
                    return Models.Status.ProcessingFull;
                case GeneratedClients.CadPluginsClient.BuildingStatusEnum.Failed:
                    return Models.Status.Failed;
                case GeneratedClients.CadPluginsClient.BuildingStatusEnum.Ready:
                    return Models.Status.Ready;
            }

            // Reached only for values outside the eight cases, for example (BuildingStatusEnum)42;
            // the offending value is handed to the exception.
            throw new UnknownEnumMappingException(buildingStatus);
        }

        /// <summary>
        /// Same table as the overload above, here for the CADClient enum that the unqualified
        /// BuildingStatusEnum name refers to.
        /// </summary>
        public static Models.Status MapToInternal(this BuildingStatusEnum buildingStatus)
        {
            switch (buildingStatus)
            {
                case BuildingStatusEnum.InvalidValue:
                    return Models.Status.InvalidValue;
                case BuildingStatusEnum.Empty:
                    return Models.Status.Empty;
                case BuildingStatusEnum.ProcessingModels:
                    return Models.Status.ProcessingModels;
                case BuildingStatusEnum.ProcessingPreview:
                    return Models.Status.ProcessingPreview;
                case BuildingStatusEnum.AwaitingAcceptance:
                    return Models.Status.AwaitingAcceptance;
                case BuildingStatusEnum.ProcessingFull:
                    return Models.Status.ProcessingFull;
                case BuildingStatusEnum.Failed:
                    return Models.Status.Failed;
                case BuildingStatusEnum.Ready:
                    return Models.Status.Ready;
            }

            // The CADClient enum gets its own throw, so an unknown value from either client is
            // reported with its original value and type.
            throw new UnknownEnumMappingException(buildingStatus);
        }

        /// <summary>
        /// Outbound to CadPluginsClient and the inverse of the first MapToInternal, so a defined
        /// state survives a round trip unchanged.
        /// </summary>
        public static GeneratedClients.CadPluginsClient.BuildingStatusEnum MapToCommitFlow(this Models.Status status)
        {
            switch (status)
            {
                case Models.Status.InvalidValue:
                    return GeneratedClients.CadPluginsClient.BuildingStatusEnum.InvalidValue;
                case Models.Status.Empty:
                    return GeneratedClients.CadPluginsClient.BuildingStatusEnum.Empty;
                case Models.Status.ProcessingModels:
                    return GeneratedClients.CadPluginsClient.BuildingStatusEnum.ProcessingModels;
                case Models.Status.ProcessingPreview:
                    return GeneratedClients.CadPluginsClient.BuildingStatusEnum.ProcessingPreview;
                case Models.Status.AwaitingAcceptance:
                    return GeneratedClients.CadPluginsClient.BuildingStatusEnum.AwaitingAcceptance;
                case Models.Status.ProcessingFull:
                    return GeneratedClients.CadPluginsClient.BuildingStatusEnum.ProcessingFull;
                case Models.Status.Failed:
                    return GeneratedClients.CadPluginsClient.BuildingStatusEnum.Failed;
                case Models.Status.Ready:
                    return GeneratedClients.CadPluginsClient.BuildingStatusEnum.Ready;
            }

            throw new UnknownEnumMappingException(status);
        }

        /// <summary>
        /// Outbound to the CADClient enum, mirroring MapToCommitFlow case for case.
        /// </summary>
        public static BuildingStatusEnum MapToBimEntry(this Models.Status status)
        {
            switch (status)
            {
                case Models.Status.InvalidValue:
                    return BuildingStatusEnum.InvalidValue;
                case Models.Status.Empty:
                    return BuildingStatusEnum.Empty;
                case Models.Status.ProcessingModels:
                    return BuildingStatusEnum.ProcessingModels;
                case Models.Status.ProcessingPreview:
                    return BuildingStatusEnum.ProcessingPreview;
                case Models.Status.AwaitingAcceptance:
                    return BuildingStatusEnum.AwaitingAcceptance;
                case Models.Status.ProcessingFull:
                    return BuildingStatusEnum.ProcessingFull;
                case Models.Status.Failed:
                    return BuildingStatusEnum.Failed;
                case Models.Status.Ready:
                    return BuildingStatusEnum.Ready;
            }

            throw new UnknownEnumMappingException(status);
        }
    }
}
