/*
 * Maps CAD plugin modules by name onto the internal CadModule from two source enums, the generated
 * client's CADModulesEnum and PluginModulesEnum, and maps back to CADModulesEnum only. Because the
 * five modules are matched by name, adding a module means adding a case to every switch here;
 * otherwise its value reaches the default branch and throws.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using PluginsBoxApi.Entities;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class CadModuleMapper
    {
        internal static CadModule MapToInternal(this CADModulesEnum cadModule)
        {
            switch (cadModule)
            {
            case CADModulesEnum.Comments:
                return CadModule.Comments;
            case CADModulesEnum.Upload:
                return CadModule.Upload;
            case CADModulesEnum.ClashDetection:
                return CadModule.ClashDetection;
            case CADModulesEnum.ModelSelection:
                return CadModule.ModelSelection;
            case CADModulesEnum.ModelValidation:
                return CadModule.ModelValidation;
            // Any value not named above, for example one produced by an integer cast, raises an
            // UnknownEnumMappingException built with that value.
            default:
                throw new UnknownEnumMappingException(cadModule);
            }
        }

        /// <summary>
        /// This second inbound path accepts the PluginModulesEnum form. No method here converts a
        /// CadModule back into it.
        /// </summary>
        internal static CadModule MapToInternal(this PluginModulesEnum cadModule)
        {
            switch (cadModule)
            {
                case PluginModulesEnum.Comments:
                    return CadModule.Comments;
                case PluginModulesEnum.Upload:
                    return CadModule.Upload;
                case PluginModulesEnum.ClashDetection:
                    return CadModule.ClashDetection;
                case PluginModulesEnum.ModelSelection:
                    return CadModule.ModelSelection;
                case PluginModulesEnum.ModelValidation:
                    return CadModule.ModelValidation;
                default:
                    throw new UnknownEnumMappingException(cadModule);
            }
        }

        /// <summary>
        /// This is the inverse of the CADModulesEnum overload for the five named modules.
        /// </summary>
        internal static CADModulesEnum MapToPririLor(this CadModule cadModule)
        {
            switch (cadModule)
            {
            case CadModule.Comments:
                return CADModulesEnum.Comments;
            case CadModule.Upload:
                return CADModulesEnum.Upload;
            case CadModule.ClashDetection:
                return CADModulesEnum.ClashDetection;
            case CadModule.ModelSelection:
                return CADModulesEnum.ModelSelection;
            case CadModule.ModelValidation:
                return CADModulesEnum.ModelValidation;
            default:
                throw new UnknownEnumMappingException(cadModule);
            }
        }
    }
}
