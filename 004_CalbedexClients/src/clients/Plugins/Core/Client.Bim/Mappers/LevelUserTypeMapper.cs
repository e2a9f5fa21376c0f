/*
 * Converts level user type enum values among three enums: CadPluginsClient.LevelUserTypeEnum,
 * CADClient.LevelUserTypeEnum and the internal Models.LevelUserType. Two MapToInternal overloads
 * bring either generated enum into the model. MapToCommitFlow sends a model value to the
 * CadPluginsClient enum, and MapToBimEntry sends it to the CADClient enum. Every switch lists the
 * same eight members by name, so the numeric values of the three enums need not line up. Any other
 * value, including an integer cast to the enum type, throws UnknownEnumMappingException carrying
 * that value.
 */
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using CADClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Models = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class LevelUserTypeMapper
    {
        /// <summary>
        /// Invalid and Unknown are ordinary members here and map to their model counterparts like
        /// any other, so they do not throw. Only values with no matching case are rejected. For
        /// example, CadPluginsClient.LevelUserTypeEnum.Mezzanin returns
        /// Models.LevelUserType.Mezzanin.
        /// </summary>
        public static Models.LevelUserType MapToInternal(this CadPluginsClient.LevelUserTypeEnum levelUserType)
        {
            switch (levelUserType)
            {
                case CadPluginsClient.LevelUserTypeEnum.Invalid:
	                return Models.LevelUserType.Invalid;
		        case CadPluginsClient.LevelUserTypeEnum.Unknown:
	                return Models.LevelUserType.Unknown;
		        case CadPluginsClient.LevelUserTypeEnum.Normal:
	                return Models.LevelUserType.Normal;
		        case CadPluginsClient.LevelUserTypeEnum.InsertedStorey:
	                return Models.LevelUserType.InsertedStorey;
		        case CadPluginsClient.LevelUserTypeEnum.TopStorey:
	                return Models.LevelUserType.TopStorey;
		        case CadPluginsClient.LevelUserTypeEnum.Mezzanin:
	                return Models.LevelUserType.Mezzanin;
		        case CadPluginsClient.LevelUserTypeEnum.CrawlSpace:
	                return Models.LevelUserType.CrawlSpace;
		        case CadPluginsClient.LevelUserTypeEnum.Parterre:
	                return Models.LevelUserType.Parterre;
                // The original enum value is passed to the exception, so the failing value travels
                // with it to whoever handles it.
                default:
	                throw new UnknownEnumMappingException(levelUserType);
            }
        }

        /// <summary>
        /// Same eight cases as the CadPluginsClient overload. The overload is chosen by the
        /// argument's enum type, which LevelInfoMapper passes according to the level's source
        /// namespace.
        /// </summary>
        public static Models.LevelUserType MapToInternal(this CADClient.LevelUserTypeEnum levelUserType)
        {
            switch (levelUserType)
            {
                case CADClient.LevelUserTypeEnum.Invalid:
	                return Models.LevelUserType.Invalid;
		        case CADClient.LevelUserTypeEnum.Unknown:
	                return Models.LevelUserType.Unknown;
		        case CADClient.LevelUserTypeEnum.Normal:
	                return Models.LevelUserType.Normal;
		        case CADClient.LevelUserTypeEnum.InsertedStorey:
	                return Models.LevelUserType.InsertedStorey;
		        case CADClient.LevelUserTypeEnum.TopStorey:
	                return Models.LevelUserType.TopStorey;
		        case CADClient.LevelUserTypeEnum.Mezzanin:
	                return Models.LevelUserType.Mezzanin;
		        case CADClient.LevelUserTypeEnum.CrawlSpace:
	                return Models.LevelUserType.CrawlSpace;
		        case CADClient.LevelUserTypeEnum.Parterre:
	                return Models.LevelUserType.Parterre;
                default:
	                // A member added to the CADClient enum without a case here lands in this
	                // default and throws.
	                throw new UnknownEnumMappingException(levelUserType);
            }
        }

        /// <summary>
        /// Inverse of the CadPluginsClient MapToInternal. A round trip from that enum through the
        /// model and back returns the original member for each of the eight named members.
        /// </summary>
        public static CadPluginsClient.LevelUserTypeEnum MapToCommitFlow(this Models.LevelUserType levelUserType)
        {
            switch(levelUserType)
            {
                case Models.LevelUserType.Invalid:
	                return CadPluginsClient.LevelUserTypeEnum.Invalid;
		        case Models.LevelUserType.Unknown:
	                return CadPluginsClient.LevelUserTypeEnum.Unknown;
		        case Models.LevelUserType.Normal:
	                return CadPluginsClient.LevelUserTypeEnum.Normal;
		        case Models.LevelUserType.InsertedStorey:
	                return CadPluginsClient.LevelUserTypeEnum.InsertedStorey;
		        case Models.LevelUserType.TopStorey:
	                return CadPluginsClient.LevelUserTypeEnum.TopStorey;
		        case Models.LevelUserType.Mezzanin:
	                return CadPluginsClient.LevelUserTypeEnum.Mezzanin;
		        case Models.LevelUserType.CrawlSpace:
	                return CadPluginsClient.LevelUserTypeEnum.CrawlSpace;
		        case Models.LevelUserType.Parterre:
	                return CadPluginsClient.LevelUserTypeEnum.Parterre;
                default:
	                // Reached for a model value with no case, for example a member added to
	                // Models.LevelUserType but not listed here.
	                throw new UnknownEnumMappingException(levelUserType);
            }
        }

        /// <summary>
        /// Counterpart for the CADClient enum. A member added to Models.LevelUserType needs a case
        /// here and in MapToCommitFlow, or converting it throws in whichever method lacks it.
        /// </summary>
        public static CADClient.LevelUserTypeEnum MapToBimEntry(this Models.LevelUserType levelUserType)
        {
            switch(levelUserType)
            {
                case Models.LevelUserType.Invalid:
	                return CADClient.LevelUserTypeEnum.Invalid;
		        case Models.LevelUserType.Unknown:
	                return CADClient.LevelUserTypeEnum.Unknown;
		        case Models.LevelUserType.Normal:
	                return CADClient.LevelUserTypeEnum.Normal;
		        case Models.LevelUserType.InsertedStorey:
	                return CADClient.LevelUserTypeEnum.InsertedStorey;
		        case Models.LevelUserType.TopStorey:
	                return CADClient.LevelUserTypeEnum.TopStorey;
		        case Models.LevelUserType.Mezzanin:
	                return CADClient.LevelUserTypeEnum.Mezzanin;
		        case Models.LevelUserType.CrawlSpace:
	                return CADClient.LevelUserTypeEnum.CrawlSpace;
		        case Models.LevelUserType.Parterre:
	                return CADClient.LevelUserTypeEnum.Parterre;
                default:
	                throw new UnknownEnumMappingException(levelUserType);
            }
        }
    }
}
