/*
 * Translates the CAD program enum between the internal CadProgram from the shared models and two
 * generated enums: CadPluginsClient.CadProgramEnum and CADClient.CADServiceCommandsCADProgramEnum.
 * All four switches cover the same four programs: Revit, ArchiCAD, Navisworks and Tekla. Each
 * named member therefore maps one to one in every direction, and a round trip returns the starting
 * value. Any value outside these cases throws UnknownEnumMappingException rather than falling back
 * to a default program.
 */
using static Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using GeneratedCadBimClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using InternalModel = Calbedex.Plugins.Core.Client.Shared.Models;

#pragma warning disable SA1009 Null-coalescing operator should be surrounded by spaces

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class CadProgramMapper
    {
        /// <summary>
        /// Only the spelling changes; for example CadProgramEnum.ArchiCAD becomes
        /// CadProgram.ArchiCad, and the other three names match exactly.
        /// </summary>
        public static InternalModel.CadProgram MapToInternal(this CadProgramEnum cadProgram)
        {
            switch (cadProgram)
            {
                case CadProgramEnum.Revit:
                    return InternalModel.CadProgram.Revit;
                case CadProgramEnum.ArchiCAD:
                    return InternalModel.CadProgram.ArchiCad;
                case CadProgramEnum.Navisworks:
                    return InternalModel.CadProgram.Navisworks;
                case CadProgramEnum.Tekla:
                    return InternalModel.CadProgram.Tekla;
                default:
                    // Reached by any value without a case, such as a number cast to the enum, and
                    // passes that value to the exception.
                    throw new UnknownEnumMappingException(cadProgram);
            }
        }

        /// <summary>
        /// Overload for the CADClient enum. The extension is chosen by the receiver's static type,
        /// so a value from either generated client converts through the same call name.
        /// </summary>
        public static InternalModel.CadProgram MapToInternal(this GeneratedCadBimClient.CADServiceCommandsCADProgramEnum cadProgram)
        {
            switch (cadProgram)
            {
                case GeneratedCadBimClient.CADServiceCommandsCADProgramEnum.Revit:
                    return InternalModel.CadProgram.Revit;
                case GeneratedCadBimClient.CADServiceCommandsCADProgramEnum.ArchiCAD:
                    return InternalModel.CadProgram.ArchiCad;
                case GeneratedCadBimClient.CADServiceCommandsCADProgramEnum.Navisworks:
                    return InternalModel.CadProgram.Navisworks;
                case GeneratedCadBimClient.CADServiceCommandsCADProgramEnum.Tekla:
                    return InternalModel.CadProgram.Tekla;
                default:
                    throw new UnknownEnumMappingException(cadProgram);
            }
        }

        /// <summary>
        /// Writes the CadPluginsClient enum used by the CommitFlow direction. It throws for any
        /// internal value other than the four programs.
        /// </summary>
        public static CadProgramEnum MapToCommitFlow(
            this InternalModel.CadProgram cadProgram)
        {
            switch (cadProgram)
            {
                case InternalModel.CadProgram.Revit:
                    return CadProgramEnum.Revit;
                case InternalModel.CadProgram.ArchiCad:
                    return CadProgramEnum.ArchiCAD;
                case InternalModel.CadProgram.Navisworks:
                    return CadProgramEnum.Navisworks;
                case InternalModel.CadProgram.Tekla:
                    return CadProgramEnum.Tekla;
                default:
                    throw new UnknownEnumMappingException(cadProgram);
            }
        }

        /// <summary>
        /// Writes the CADClient enum for the BimEntry direction, with the same four cases and the
        /// same throwing default as MapToCommitFlow.
        /// </summary>
        public static GeneratedCadBimClient.CADServiceCommandsCADProgramEnum MapToBimEntry(
            this InternalModel.CadProgram cadProgram)
        {
            switch (cadProgram)
            {
                case InternalModel.CadProgram.Revit:
                    return GeneratedCadBimClient.CADServiceCommandsCADProgramEnum.Revit;
                case InternalModel.CadProgram.ArchiCad:
                    return GeneratedCadBimClient.CADServiceCommandsCADProgramEnum.ArchiCAD;
                case InternalModel.CadProgram.Navisworks:
                    return GeneratedCadBimClient.CADServiceCommandsCADProgramEnum.Navisworks;
                case InternalModel.CadProgram.Tekla:
                    return GeneratedCadBimClient.CADServiceCommandsCADProgramEnum.Tekla;
                default:
                    throw new UnknownEnumMappingException(cadProgram);
            }
        }
    }
}
