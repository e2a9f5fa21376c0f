/*
 * Manages temporary folders for each session. Each process gets a folder at temp root, product
 * folder, CAD program name and process ID, and temp files are created there with random names.
 * CleanUpStaleSessions removes session folders by comparing their names with the IDs of running
 * processes. GetTempRoot takes its base from user-level environment variables and falls back to
 * the system temp path, and CreateUniqueFileName only builds a path string without touching disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;

internal static class TempWorkspace
{
    private static string ProductFolderName = "Calbedex Tekla Structures Plugin";

    public static string GetTempRoot()
    {
        string drive = Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User)
                       ?? Environment.GetEnvironmentVariable("TMP", EnvironmentVariableTarget.User)
                       ?? Environment.GetEnvironmentVariable("USERPROFILE", EnvironmentVariableTarget.User)
                       ?? Environment.GetEnvironmentVariable("USERPROFILE / Temp",
                           EnvironmentVariableTarget.User);

        if (drive == null)
            return Path.GetTempPath();

        return drive + @"\Temp\";
    }

    public static string CreateTempFile()
    {
        string path = GetSessionDirectory();
        string fileName = Path.GetRandomFileName();
        string filepath = Path.Combine(path, fileName);
        // File.Create returns an open stream; disposing it at once leaves an empty file and
        // releases the handle so callers can open the path.
        File.Create(filepath).Dispose();

        return filepath;
    }

    private static string GetSessionDirectory()
    {
        var cadClient = ValidationState.GetProgramType().ToString();
        int pid = Process.GetCurrentProcess().Id;

        // This layout has to match the one CleanUpStaleSessions scans, with the process ID as the
        // leaf folder name.
        string tempPath = Path.Combine(GetTempRoot(), ProductFolderName, cadClient, pid.ToString());
        if (!Directory.Exists(tempPath))
        {
            Directory.CreateDirectory(tempPath);
        }

        return tempPath;
    }

    public static string CreateUniqueFileName(string projectId)
    {
        string key = projectId == null ? string.Empty : "/projects/" + projectId;
        string tempDirectory = GetTempRoot();
        Guid guid = Guid.NewGuid();
        // Sixteen GUID bytes encode to 24 Base64 characters ending in "=="; stripping '=', '+' and
        // '/' leaves at most 22 characters that are valid in a path.
        string base64Guid = Convert.ToBase64String(guid.ToByteArray());
        base64Guid = base64Guid.Replace("=", string.Empty);
        base64Guid = base64Guid.Replace("+", string.Empty);
        base64Guid = base64Guid.Replace("/", string.Empty);
        // The root from GetTempRoot already ends in a separator, and "/projects/<id>" is appended
        // only when projectId is non-null.
        string directoryPath = tempDirectory
                               + base64Guid
                               + key;

        return directoryPath;
    }

    public static void CleanUpStaleSessions()
    {
        var program = ValidationState.GetProgramType();
        string cadProgram = program.ToString();
        Logger.LogDebug(
            "WARNING: Any directory named " + cadProgram +
            " under your temp drive will be removed if not actively owned by a process.", null);
        string cadProgramPath = Path.Combine(GetTempRoot(), ProductFolderName, cadProgram);
        if (!Directory.Exists(cadProgramPath))
            return;
        var directories = Directory.GetDirectories(cadProgramPath);
        string cadSearchTerm = GetProcessSearchTerm();
        // GetProcesses runs once, but the Where/Select query is deferred, so it is filtered again
        // on each Contains call in the loop. The name match is case-sensitive.
        var processIds = Process.GetProcesses()?
            .Where(process => process.ProcessName.Contains(cadSearchTerm))
            .Select(process => process.Id);

        int currentProcessId = Process.GetCurrentProcess().Id;
        foreach (string directory in directories)
        {
            // For a folder name that is not a number, TryParse leaves processId at 0.
            int.TryParse(new DirectoryInfo(directory).Name, out int processId);
            // A folder is deleted when no matching process has its ID, and also when the ID is the
            // current process's own.
            if (processIds == null || !processIds.Contains(processId) || currentProcessId == processId)
            {
                try
                {
                    Directory.Delete(directory, true);
                }
                catch (Exception ex)
                {
                    // A folder that cannot be deleted, for example because a file is locked, is
                    // logged and the loop goes on.
                    Logger.LogWarning("Failed to delete temporary directory '" + directory + "'", ex);
                }
            }
        }
    }

    private static string GetProcessSearchTerm()
    {
        // One program type is matched by the substring "Host"; all others are matched by their own
        // ToString.
        if (ValidationState.GetProgramType() == CadProgram.Navisworks)
        {
            return "Host";
        }

        return ValidationState.GetProgramType().ToString();
    }
}
