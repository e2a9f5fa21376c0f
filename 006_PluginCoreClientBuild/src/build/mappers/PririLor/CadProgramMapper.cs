/*
 * Maps the CAD program in both directions between the internal CadProgram and two external enums,
 * the generated client's CADProgramEnum and ProgramEnum, for four programs. Each method switches
 * without a default, so an unmatched value falls out of the switch to the throw that follows it.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.Client.Shared.Models;
using PluginsBoxApi.Entities;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class CadProgramMapper
    {
        /// <summary>
        /// Declared public, but the enclosing class is internal, so its reach is limited to that of
        /// the class.
        /// </summary>
        public static CadProgram MapToInternal(this ProgramEnum cadProgram)
        {
            switch (cadProgram)
            {
                case ProgramEnum.Revit:
                    return CadProgram.Revit;
                case ProgramEnum.ArchiCAD:
                    // The external enums spell this member ArchiCAD while CadProgram uses
                    // ArchiCad, so the pair is matched explicitly rather than by identical names.
                    return CadProgram.ArchiCad;
                case ProgramEnum.Navisworks:
                    return CadProgram.Navisworks;
                case ProgramEnum.Tekla:
                    return CadProgram.Tekla;
            }

            // Reached for any value that the four cases above do not name.
            throw new UnknownEnumMappingException(cadProgram);
        }

        public static CadProgram MapToInternal(this CADProgramEnum cadProgram)
        {
            switch (cadProgram)
            {
            case CADProgramEnum.Revit:
                return CadProgram.Revit;
            case CADProgramEnum.ArchiCAD:
                return CadProgram.ArchiCad;
            case CADProgramEnum.Navisworks:
                return CadProgram.Navisworks;
            case CADProgramEnum.Tekla:
                return CadProgram.Tekla;
            }

            throw new UnknownEnumMappingException(cadProgram);
        }

        /// <summary>
        /// Converts outbound to ProgramEnum, while MapToPririLor below does the same for
        /// CADProgramEnum. Both take a CadProgram, so callers choose the target by method name.
        /// </summary>
        public static ProgramEnum MapToBoxDto(this CadProgram cadProgram)
        {
            switch (cadProgram)
            {
                case CadProgram.Revit:
                    return ProgramEnum.Revit;
                case CadProgram.ArchiCad:
                    return ProgramEnum.ArchiCAD;
                case CadProgram.Navisworks:
                    return ProgramEnum.Navisworks;
                case CadProgram.Tekla:
                    return ProgramEnum.Tekla;
            }

            throw new UnknownEnumMappingException(cadProgram);
        }

        public static CADProgramEnum MapToPririLor(this CadProgram cadProgram)
        {
            switch (cadProgram)
            {
            case CadProgram.Revit:
                return CADProgramEnum.Revit;
            case CadProgram.ArchiCad:
                return CADProgramEnum.ArchiCAD;
            case CadProgram.Navisworks:
                return CADProgramEnum.Navisworks;
            case CadProgram.Tekla:
                return CADProgramEnum.Tekla;
            }

            throw new UnknownEnumMappingException(cadProgram);
        }
    }
}
