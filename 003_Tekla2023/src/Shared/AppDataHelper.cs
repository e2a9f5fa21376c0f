/*
 * Locates and creates a per-user folder under the roaming application-data directory, and offers
 * small file and directory helpers. GetAppDataFolder builds the path with JoinPaths and creates
 * the folder when it is missing, so callers always get an existing folder.
 */
using System;
using System.IO;
using Microsoft.VisualBasic.FileIO;

internal sealed class AppDataHelper
{
    public static string JoinPaths(string[] parts)
    {
        // The separator comes from StringTable, and string.Join treats null parts as empty
        // strings.
        return string.Join(StringTable.Get(-260688142), parts);
    }

    public static void DeleteFileIfExists(string path)
    {
        FileInfo file = FileSystem.GetFileInfo(path);
        if (file.Exists)
        {
            file.Delete();
        }
    }

    public static string GetAppDataFolder()
    {
        string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
        string folder = JoinPaths(new[] { appData, StringTable.Get(-260693994), StringTable.Get(-260589830) });
        if (!DirectoryExists(folder))
        {
            EnsureDirectory(folder);
        }
        return folder;
    }

    private static bool DirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    public static DirectoryInfo EnsureDirectory(string path)
    {
        return Directory.CreateDirectory(path);
    }
}
