/*
 * Translates the box API's RollbackResponseEnum into the client RollbackResponse, one case per
 * member, and rejects any other value with an exception.
 */
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using PluginsBoxApi.Entities;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class RollbackResponseMapper
    {
        /// <summary>
        /// The mapping is one-to-one. For example, RollbackResponseEnum.UploadAlreadyCommitted
        /// becomes RollbackResponse.UploadAlreadyCommitted.
        /// </summary>
        public static RollbackResponse MapToInternal(this RollbackResponseEnum viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case RollbackResponseEnum.UploadInProgress:
                    return RollbackResponse.UploadInProgress;
                case RollbackResponseEnum.UploadAlreadyCommitted:
                    return RollbackResponse.UploadAlreadyCommitted;
                case RollbackResponseEnum.RollbackSuccessful:
                    return RollbackResponse.RollbackSuccessful;
                // Any value without a case, such as a new enum member or an integer cast to the
                // enum, throws UnknownEnumMappingException. A member added to RollbackResponseEnum
                // therefore needs its own case here.
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }
    }
}
