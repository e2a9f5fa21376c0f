/*
 * Converts file type enum values between CADClient.FileTypeEnum and the internal Models.FileType
 * in both directions, using explicit switch statements. Each direction handles the same eleven
 * named members and throws UnknownEnumMappingException for anything else. The mapping therefore
 * depends on member names, not on the two enums sharing numeric values.
 */
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using CADClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Models = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class FileTypeMapper
    {
        /// <summary>
        /// For example, CADClient.FileTypeEnum.IFC returns Models.FileType.IFC. Some values have no
        /// case, such as an integer cast to the enum that matches no member, or a member added to
        /// the generated enum without a case here. These reach default and throw rather than
        /// returning a guessed value.
        /// </summary>
        public static Models.FileType MapToInternal(this CADClient.FileTypeEnum fileType)
        {
            switch (fileType)
            {
                case CADClient.FileTypeEnum.Revit:
	                return Models.FileType.Revit;
		        case CADClient.FileTypeEnum.DWG:
	                return Models.FileType.DWG;
		        case CADClient.FileTypeEnum.Image:
	                return Models.FileType.Image;
		        case CADClient.FileTypeEnum.IFC:
	                return Models.FileType.IFC;
		        case CADClient.FileTypeEnum.Paper:
	                return Models.FileType.Paper;
		        case CADClient.FileTypeEnum.ArchiCAD:
	                return Models.FileType.ArchiCAD;
		        case CADClient.FileTypeEnum.Navisworks:
	                return Models.FileType.Navisworks;
		        case CADClient.FileTypeEnum.Tekla:
	                return Models.FileType.Tekla;
		        case CADClient.FileTypeEnum.PropertyAddon:
	                return Models.FileType.PropertyAddon;
		        case CADClient.FileTypeEnum.LandXML:
	                return Models.FileType.LandXML;
		        case CADClient.FileTypeEnum.CalbedexBIM:
	                return Models.FileType.CalbedexBIM;
                // The exception carries the unmatched value and propagates to the caller. Nothing
                // is returned for an unknown file type.
                default:
	                throw new UnknownEnumMappingException(fileType);
            }
        }

        /// <summary>
        /// Inverse of MapToInternal. A member added to Models.FileType needs a case both here and
        /// there, or converting it throws in the missing direction.
        /// </summary>
        public static CADClient.FileTypeEnum MapToBimEntry(this Models.FileType fileType)
        {
            switch(fileType)
            {
                case Models.FileType.Revit:
	                return CADClient.FileTypeEnum.Revit;
		        case Models.FileType.DWG:
	                return CADClient.FileTypeEnum.DWG;
		        case Models.FileType.Image:
	                return CADClient.FileTypeEnum.Image;
		        case Models.FileType.IFC:
	                return CADClient.FileTypeEnum.IFC;
		        case Models.FileType.Paper:
	                return CADClient.FileTypeEnum.Paper;
		        case Models.FileType.ArchiCAD:
	                return CADClient.FileTypeEnum.ArchiCAD;
		        case Models.FileType.Navisworks:
	                return CADClient.FileTypeEnum.Navisworks;
		        case Models.FileType.Tekla:
	                return CADClient.FileTypeEnum.Tekla;
		        case Models.FileType.PropertyAddon:
	                return CADClient.FileTypeEnum.PropertyAddon;
		        case Models.FileType.LandXML:
	                return CADClient.FileTypeEnum.LandXML;
		        case Models.FileType.CalbedexBIM:
	                return CADClient.FileTypeEnum.CalbedexBIM;
                // Same rule as the inbound direction: an unknown model value throws instead of
                // falling back to a default file type.
                default:
	                throw new UnknownEnumMappingException(fileType);
            }
        }
    }
}
