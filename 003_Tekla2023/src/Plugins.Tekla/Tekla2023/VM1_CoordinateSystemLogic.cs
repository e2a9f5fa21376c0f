using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;

/// <summary>Represents Tekla environment variables.</summary>
internal static class ValidationState
{
    private static CADVersion currentCADVersion;

    private static PluginVersion currentPluginVersion;

    private static bool flag;

    private static ProgramKind programType;

    public static bool IsReady;

    private static string runTimeId;

    private static readonly object locker = new object();

    private static readonly object LockerRunTimeID = new object();

    /// <summary>Gets whether the env values have been set.</summary>
    /// <returns>A bool value indicating status.</returns>
    public static bool IsInitialized()
    {
        return flag;
    }

    private static void SetFlag(bool value)
    {
        flag = value;
    }

    /// <summary>Sets env values.</summary>
    /// <param name="cadVersion">The cad version.</param>
    /// <param name="pluginVersion">The plugin version.</param>
    public static void Initialize(CADVersion cadVersion, PluginVersion pluginVersion)
    {
        currentCADVersion = cadVersion;
        currentPluginVersion = pluginVersion;
        programType = ConvertToConfigValue(cadVersion.ProgramType);
        runTimeId = $"{DateTime.UtcNow:O}/{Guid.NewGuid()}";
        SetFlag(true);
    }

    /// <summary>
    /// Converts CadProgram type to a new value.
    /// </summary>
    /// <param name="cadProgram">The cad program.</param>
    /// <returns>A cad program value in the new format.</returns>
    /// <exception cref="ArgumentException">No value found, log error in the method caller.</exception>
    private static ProgramKind ConvertToConfigValue(CadProgram cadProgram)
    {
        switch (cadProgram)
        {
            case CadProgram.Revit:
                return ProgramKind.Revit;
            case CadProgram.Navisworks:
                return ProgramKind.Navisworks;
            case CadProgram.Tekla:
                return ProgramKind.Tekla;
            case CadProgram.ArchiCad:
                return ProgramKind.ArchiCad;
            default:
                throw new ArgumentException($"No value found for setting the cadProgram {cadProgram}");
        }
    }

    /// <summary>Gets current CAD program type.</summary>
    /// <returns>A CAD program type.</returns>
    public static CadProgram GetProgramType()
    {
        return currentCADVersion?.ProgramType ?? default(CadProgram);
    }

    /// <summary>Gets current CAD Major version.</summary>
    /// <returns>A CAD Major version.</returns>
    public static string GetMajorVersion()
    {
        return currentCADVersion?.MajorVersion ?? string.Empty;
    }

    /// <summary>Gets current CAD build version.</summary>
    /// <returns>A CAD build version.</returns>
    public static string GetBuildVersion()
    {
        return currentCADVersion?.BuildVersion ?? string.Empty;
    }

    /// <summary>Gets current CAD product name version.</summary>
    /// <returns>A CAD product name version.</returns>
    public static string GetName()
    {
        return currentCADVersion?.Name ?? string.Empty;
    }

    /// <summary>Gets current CAD language version.</summary>
    /// <returns>A CAD language version.</returns>
    public static string GetLanguage()
    {
        return currentCADVersion?.Language ?? string.Empty;
    }

    /// <summary>Gets additional CAD logging info.</summary>
    /// <returns>A dictionary of strings.</returns>
    public static Dictionary<string, string> GetLoggingHeaderInfo()
    {
        return currentCADVersion?.AdditionalLoggingHeaderInfo ?? new Dictionary<string, string>();
    }

    /// <summary>Gets current plugin version.</summary>
    /// <returns>A plugin version.</returns>
    public static string GetPluginVersionString()
    {
        return currentPluginVersion?.ToString() ?? string.Empty;
    }

    /// <summary>Gets current plugin version as a PluginVersion type.</summary>
    /// <returns>A plugin version.</returns>
    public static PluginVersion GetPluginVersion()
    {
        return currentPluginVersion;
    }

    /// <summary>Gets current CAD version as a CADVersion type.</summary>
    /// <returns>A CAD version.</returns>
    public static CADVersion GetCadVersion()
    {
        return currentCADVersion;
    }

    /// <summary>
    /// Gets the type for the current CAD program used. Can be used when sending API request in the new format.
    /// </summary>
    /// <returns>The name of the type.</returns>
    public static ProgramKind GetProgramKind()
    {
        lock (locker)
        {
            return programType;
        }
    }

    /// <summary>Gets the run time id as a string.</summary>
    /// <returns>A string identifying the run time of the plugin.</returns>
    public static string GetSessionId()
    {
        lock (LockerRunTimeID)
        {
            return runTimeId;
        }
    }
}
