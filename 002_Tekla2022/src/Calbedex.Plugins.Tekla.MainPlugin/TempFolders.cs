/*
 * Manages scratch storage under the user's temp root, laid out as CalbedexBIM_CAD_Integration,
 * then the program type, then the current process id. The parameterless CreateTempFile creates
 * that process folder when missing and an empty randomly named file inside it, while
 * CreateTempFile(string) only builds a path string from a GUID and creates nothing.
 * CleanupStaleTempFolders deletes process folders of the same program type that no matching
 * running process owns, along with the current process's own folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Environment = System.Environment;

internal static class TempFolders
{
    private static string rootFolderName = "CalbedexBIM_CAD_Integration";

    public static string GetUserTempRoot()
    {
        // Only user-scope variables are read, taking the first non-null of TMPDIR, TMP, TEMP and
        // USERPROFILE; the trailing backslash lets CreateTempFile(string) append a name directly,
        // and Path.GetTempPath already ends with a separator.
        var userFolder =
            Environment.GetEnvironmentVariable("TMPDIR", EnvironmentVariableTarget.User) ??
            Environment.GetEnvironmentVariable("TMP", EnvironmentVariableTarget.User) ??
            Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User) ??
            Environment.GetEnvironmentVariable("USERPROFILE", EnvironmentVariableTarget.User);

        if (userFolder == null)
        {
            return Path.GetTempPath();
        }

        var baseFolder = $"{userFolder}\\";
        return baseFolder;
    }

    /// <summary>
    /// Creates a temporary file in the user tmp folder.
    /// </summary>
    /// <returns></returns>
    public static string CreateTempFile()
    {
        string calbedexFileName;
        string subFolderForModel;

        subFolderForModel = GetProvisionalFolderPath();

        calbedexFileName = Path.GetRandomFileName();
        calbedexFileName = Path.Combine(subFolderForModel, calbedexFileName);

        // Creates a zero-length file, overwriting any same-named one, and disposes the stream so
        // the handle is released before the path is returned.
        File.Create(calbedexFileName).Dispose();
        return calbedexFileName;
    }

    private static string GetProvisionalFolderPath()
    {
        var programName = ValidationState.GetProgramType().ToString();

        var userBaseFolder = GetUserTempRoot();
        var teklaFolder = rootFolderName;
        var teklaVariant = programName;
        var applicationFolder = Process.GetCurrentProcess().Id;
        // For process 4321 this gives <root>\CalbedexBIM_CAD_Integration\<program>\4321;
        // CreateDirectory makes every missing level.
        var folderPath = Path.Combine(userBaseFolder, teklaFolder, teklaVariant, applicationFolder.ToString());

        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        return folderPath;
    }

    public static string CreateTempFile(string folderName)
    {
        // Null adds no suffix, "abc" adds "-abc", and an empty string adds a lone "-".
        folderName = folderName == null ? string.Empty : "-" + folderName;

        var folderPath1 = GetUserTempRoot();
        var guid = Guid.NewGuid();
        // The 16 GUID bytes give 24 Base64 characters; dropping '=', '+' and '/' leaves at most 22
        // characters that are usable in a file name.
        var folderName2 = Convert.ToBase64String(guid.ToByteArray())
            .Replace("=", string.Empty)
            .Replace("+", string.Empty)
            .Replace(@"/", string.Empty);
        var stringFolderName = folderPath1 + folderName2 + folderName;

        return stringFolderName;
    }

    public static void CleanupStaleTempFolders()
    {
        var programName = ValidationState.GetProgramType().ToString();
        Logger.LogInfo($"Cleaning alive run on > TRANSMIT_INTO {programName}", null);

        // Getting the user base folder
        var userBaseFolder = GetUserTempRoot();
        var teklaFolder = rootFolderName;
        var teklaVariant = programName;
        var folderPath = Path.Combine(userBaseFolder, teklaFolder, teklaVariant);
        if (!Directory.Exists(folderPath))
        {
            return;
        }
        // Iterate thought all the process ids
        var subFolders = Directory.GetDirectories(folderPath);

        var teklaProcessName = ProcessNameForCleanup();
        var processes = Process.GetProcesses();
        // The query is deferred, so it re-runs over the process snapshot for every folder; a
        // process matches when its name contains the cleanup name.
        var runningProcessIds = processes?
            .Where(process => process.ProcessName.Contains(teklaProcessName))
            .Select(process => process.Id);

        var referenceProcesses = Process.GetCurrentProcess().Id;
        foreach (var subFolder1 in subFolders)
        {
            // A non-numeric folder name leaves processId at 0, so that folder is deleted unless a
            // matching process has id 0.
            int.TryParse(new DirectoryInfo(subFolder1).Name, out var processId);

            if (runningProcessIds == null || !runningProcessIds.Contains(processId) || referenceProcesses == processId)
            {
                try
                {
                    // A folder still in use can fail to delete; the error is logged and the loop
                    // moves on to the next folder.
                    Directory.Delete(subFolder1, true);
                }
                catch (Exception e)
                {
                    Logger.LogError($"Provisional Folder Cleaning Point-1 > Folder {subFolder1} cannot be deleted", e);
                }
            }
        }
    }

    private static string ProcessNameForCleanup()
    {
        // Navisworks processes are matched by "_x64"; every other program type is matched by its
        // own name.
        if (ValidationState.GetProgramType() == CadProgram.Navisworks)
            return "_x64";

        return ValidationState.GetProgramType().ToString();
    }
}
