/*
 * Manages temporary files and folders for the running CAD host. A temp root is taken from
 * user-scope environment variables, or from the system temp path if none is set. Under that root
 * each process gets its own folder: base folder, then CAD program name, then process id, and
 * random empty files are created there. Cleanup deletes the process-id folders whose ids no longer
 * belong to a matching running process. A separate helper only builds a unique path string and
 * creates nothing.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

internal static class TempWorkspace
{
    /// <summary>
    /// Second path segment under the temp root, shared by GetWorkingDirectory and
    /// CleanupStaleDirectories so both resolve the same tree.
    /// </summary>
    private static string baseWorkingDirectory = StringTable.Get(-260651520);

    public static string GetUserTempRoot()
    {
        // Four user-scope variables are tried in order and the first one that exists wins; the
        // process and machine environments are not read here.
        string temp = Environment.GetEnvironmentVariable(StringTable.Get(-260651469), EnvironmentVariableTarget.User);
        if (temp == null)
        {
            temp = Environment.GetEnvironmentVariable(StringTable.Get(-260651463), EnvironmentVariableTarget.User);
        }
        if (temp == null)
        {
            temp = Environment.GetEnvironmentVariable(StringTable.Get(-260651484), EnvironmentVariableTarget.User);
        }
        if (temp == null)
        {
            temp = Environment.GetEnvironmentVariable(StringTable.Get(-260651558), EnvironmentVariableTarget.User);
        }

        if (temp == null)
        {
            // Reached only when none of the four exist, and this path is returned without the
            // suffix added below.
            return Path.GetTempPath();
        }

        return temp + StringTable.Get(-260688142);
    }

    /// <summary>
    /// Create a temporary file path that is guaranteed to be usable.
    /// </summary>
    /// <returns>String path that can be used to create a temporary file path.</returns>
    public static string CreateRandomTempFile()
    {
        string baseDir = GetWorkingDirectory();
        string file = Path.GetRandomFileName();

        var tempPath = Path.Combine(baseDir, file);
        // The stream is disposed at once, so the file exists empty on disk and no handle is left
        // open when the path is returned.
        File.Create(tempPath).Dispose();

        return tempPath;
    }

    /// <summary>
    /// Generate the working directory path of the current process.
    /// </summary>
    private static string GetWorkingDirectory()
    {
        CadProgram cad = ValidationState.GetProgramType();
        string cadProcessName = cad.ToString();

        string pathToTemp = GetUserTempRoot();
        string virtualTemp = baseWorkingDirectory;
        string processCollection = cadProcessName;
        string processId = Process.GetCurrentProcess().Id.ToString();

        // For example, process 4312 gets the temp root, then the base folder, then the program
        // name, then 4312.
        string combined = Path.Combine(pathToTemp, virtualTemp, processCollection, processId);

        if (!Directory.Exists(combined))
        {
            // CreateDirectory also creates any missing parent folders, so the first call builds
            // the whole chain.
            Directory.CreateDirectory(combined);
        }

        return combined;
    }


    /// <summary>
    /// Generates a unique path in the temporary root, optionally tagged with an app key.
    /// </summary>
    /// <param name="appKey"></param>
    /// <returns></returns>
    public static string CreateUniqueTempPath(String appKey)
    {
        String key = "";

        if (appKey != null)
        {
            key = StringTable.Get(-260693922) + appKey;
        }

        string tempDir = GetUserTempRoot();

        var id = Guid.NewGuid();
        // The 16 GUID bytes become 24 Base64 characters and three substrings are stripped out. The
        // result is appended straight onto the root without Path.Combine, so any separator must
        // already end the root.
        string pluginPath = tempDir + Convert.ToBase64String(id.ToByteArray()).Replace(StringTable.Get(-260651577), "").Replace(StringTable.Get(-260651569), "").Replace(StringTable.Get(-260688655), "") + key;

        return pluginPath;
    }




    public static void CleanupStaleDirectories()
    {
        CadProgram cad = ValidationState.GetProgramType();
        string cadProcessName = cad.ToString();
        Logger.LogInfo(StringTable.Get(-260651529) + cadProcessName + StringTable.Get(-260651629), null);
        string tempDir = GetUserTempRoot();
        string targetDir = Path.Combine(tempDir, baseWorkingDirectory, cadProcessName);

        if (!Directory.Exists(targetDir))
        {
            return;
        }

        //Get a list of all pids that are currently running
        string[] directories = Directory.GetDirectories(targetDir);
        string pn = GetProcessName();
        var processes = Process.GetProcesses();
        // Evaluated lazily, so each Contains call below re-runs this filter over the captured
        // process list, matching names by substring.
        IEnumerable<int> activePids = processes?.Where(p => p.ProcessName.Contains(pn)).Select(p => p.Id);

        // Get the currently running pid for this environment
        int currPID = Process.GetCurrentProcess().Id;

        foreach (var directory in directories)
        {
            // Folders are named by process id; a name that fails to parse leaves pid at 0, which
            // is then tested like any other id.
            int.TryParse(new DirectoryInfo(directory).Name, out var pid);
            // A folder survives only if its id belongs to another running process with a matching
            // name; this process's own folder is deleted too and is recreated on the next
            // GetWorkingDirectory call.
            bool removable = activePids == null || !activePids.Contains(pid) || currPID == pid;
            
            if (removable)
            {
                try
                {
                    Directory.Delete(directory, true);
                }
                catch (Exception ex)
                {
                    // A failed delete is logged and the loop moves on to the next folder.
                    Logger.LogError(StringTable.Get(-260651619) + directory + StringTable.Get(-260701536), ex);
                }
            }
        }
    }

    private static string GetProcessName()
    {
        // Navisworks is matched by a name from StringTable, every other program by its enum name.
        if (ValidationState.GetProgramType() == CadProgram.Navisworks)
            return StringTable.Get(-260651608);
        return ValidationState.GetProgramType().ToString();
    }
}
